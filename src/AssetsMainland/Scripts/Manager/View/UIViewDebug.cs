/*
 * View for a debug panel, exposing only the label it shows.
 */
using UnityEngine;
public class UIViewDebug : UIViewBase
{
    public UILabel label;
}
