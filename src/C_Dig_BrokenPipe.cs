using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class C_Dig_BrokenPipe : MonoBehaviour {

	public	AudioSource brokenPipeAudioSource;

	public	AudioClip waterLoop;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void WaterOut(){
		// Repeated calls never restart the loop once it is assigned.
		if (brokenPipeAudioSource.clip != waterLoop) {
			brokenPipeAudioSource.clip = waterLoop;
			brokenPipeAudioSource.Play ();
		}
	}


	void StopWaterAudio(){
		// Clearing the clip lets the next WaterOut play again.
		brokenPipeAudioSource.clip = null;
	}
}
