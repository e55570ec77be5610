// Stand-in for NGUI's UIDragDropItem: marks an item that can be dragged and dropped; only switched on and off here.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
}
