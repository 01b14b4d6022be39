/*
 * Loads the scene at build index 1 in the background on start.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
		AsyncOperation async = Application.LoadLevelAsync(1);
		yield return async;
	}
}
