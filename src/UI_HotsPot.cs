using UnityEngine;

public class UI_HotsPot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Fades to alpha 0.097 over 6 seconds, leaving the hotspot faint rather than hidden.
	/// </summary>
	void FadeToDark()
		{
			iTween.FadeTo(gameObject, 0.097f, 6f);
		}
}
