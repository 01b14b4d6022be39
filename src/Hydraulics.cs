using UnityEngine;

/// <summary>
/// Only holds arm sound references; its update callbacks do nothing.
/// </summary>
public class Hydraulics : MonoBehaviour {

	public AudioSource HydraulicsAudio;

	public AudioClip hydraulicsUp;
	public AudioClip hydraulicsDown;

	public Transform shovelPoint;


	float HydraulicTimecount;
	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate(){

	}
}
