/*
 * On start, gives the attached image button a fixed, centred box-collider hit area, and does
 * nothing when either component is missing.
 */
using UnityEngine;
using E;



namespace E
{
	public class UIViewReturnButton : MonoBehaviour
	{

		void Start()
		{
			EasyImageButton btn = GetComponent<EasyImageButton> ();
			
			if (btn != null) {
				
				btn.NeedFitCollider = false;
				btn.ColliderPivot = ButtonColliderPivot.Center;
				
				BoxCollider collider = btn.GetComponent<BoxCollider> ();
				
				if (collider != null) {
					
					// The area spans x from -65 to 85 and y from -64 to 16, with z left at 0.
					collider.size = new Vector3 (150f, 80f);
					collider.center = new Vector3 (10f, -24f);
				}
			}
		}

	}
}
