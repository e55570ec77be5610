/*
 * Holds only the transform that group rows are placed under.
 */
using UnityEngine;


public class UIViewGroup : UIViewBase
{
    public Transform GroupRoot;   
}
