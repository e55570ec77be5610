using UnityEngine;

public class UIViewDongtaiManager : UIViewBase
{
}
