/*
 * Loads the "Main" scene asynchronously, updating a fill bar and sliding a car image across the
 * screen each frame until loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{
	public Image progressBar;
    public GameObject car;

	// Use this for initialization
	IEnumerator Start () {
		Debug.Log("Loading Start");
		AsyncOperation operation = Application.LoadLevelAsync("Main");
		while (!operation.isDone)
		{
			// Yielding a bool waits one frame before progress is read again.
			yield return operation.isDone;
			Debug.Log("Loading progress: " + operation.progress);
			progressBar.fillAmount = operation.progress;

			RectTransform rt = car.GetComponent<RectTransform>();
			// Moves x from -166 at progress 0 to 166 at progress 1; 0.5 gives 0.
			rt.localPosition = new Vector3(-166 + 332 * operation.progress, -200, 0);
		}
		Debug.Log("Loading done");
	}
}
