/*
 * A view that only exposes one sprite as its collider background.
 */
using UnityEngine;

public class UIViewGroupColliderBg : UIViewBase
{
	public UISprite ColliderBg;
}
