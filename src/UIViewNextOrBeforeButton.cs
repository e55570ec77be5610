/*
 * On start, gives the attached image button a fixed, centred box-collider hit area, and skips any
 * step whose component is missing.
 */
using UnityEngine;

public class UIViewNextOrBeforeButton : MonoBehaviour {
	
	void Start () {
	
		EasyImageButton btn = GetComponent<EasyImageButton> ();
		
		if (btn != null) {
			
			btn.NeedFitCollider = false;
			btn.ColliderPivot = ButtonColliderPivot.Center;
			
			BoxCollider collider = btn.GetComponent<BoxCollider> ();
			
			if (collider != null) {
				
				// The two-argument Vector3 leaves z at 0, so the area spans x from -26.7 to 77.5
				// and y from -64.59 to 6.27.
				collider.size = new Vector3 (104.2f, 70.86f);
				collider.center = new Vector3 (25.4f, -29.16f);
			}
		}
	}
}
