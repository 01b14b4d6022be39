using UnityEngine;

/// <summary>
/// Records in PlayerPrefs that a scene has been finished, one key a scene.
/// </summary>
public class A_Award : MonoBehaviour {

	public void FinishPaintScene () {
		PlayerPrefs.SetInt("FinishPaintScene", 1);
	}

	public void FinishDigScene () {
		PlayerPrefs.SetInt("FinishDigScene", 1);
	}

	public void FinishUnloadScene () {
		PlayerPrefs.SetInt("FinishUnloadScene", 1);
	}
}
