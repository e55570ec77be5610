/*
 * Holds the controller back-reference and title sprite for the information view.
 */
using UnityEngine;using System.Collections;


public class UIViewInformationManager : UIViewBase
{
    public E.InformationManager uictrl;
    public UISprite titleSprite;
}
