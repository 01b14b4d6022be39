using UnityEngine;

public class ReLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Loads build index 0 synchronously, replacing the current scene.
	/// </summary>
	void ReLoading(){
		Application.LoadLevel(0);
		Debug.Log("loadlevel 0 ");
	}
}
