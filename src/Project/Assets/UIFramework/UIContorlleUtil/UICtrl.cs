using UnityEngine;

/// <summary>
/// Unity calls Start once before the first frame, then Update every frame.
/// </summary>
public class UICtrl : MonoBehaviour
{
   
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
