/*
 * Cycles through the Models prefabs, keeping exactly one instance alive and wrapping at both ends.
 */
using UnityEngine;

public class ModelManager : MonoBehaviour
{
	public GameObject[] Models;
	int index = 0;
	
	void Start ()
	{
		name = "GameObject";

		// Needs at least one entry in Models.
		mObject = (GameObject)Instantiate(Models[index]);
	}

	GameObject mObject;
	public void ShowNext()
	{
		index++;

		// Wraps forward; with three models, index 2 becomes 3, then resets to 0.
		if (index > Models.Length - 1)
		{
			index = 0;
		}
		// Destroys the old instance first so that only one model is shown at a time.
		Destroy(mObject);
		mObject = (GameObject)Instantiate(Models[index]);
	}
	
	public void ShowPrevious()
	{
		index--;
		
		if (index < 0)
		{
			index = (Models.Length - 1);
		}
		Destroy(mObject);
		mObject = (GameObject)Instantiate(Models[index]);
	}
}
