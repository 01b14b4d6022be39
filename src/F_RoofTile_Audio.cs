/*
 * Waits for the attached clip's length, then removes the object's AudioSource component.
 */
using UnityEngine;
using System.Collections;

public class F_RoofTile_Audio : MonoBehaviour
{

	// Use this for initialization
	IEnumerator Start () {
		
		yield return new WaitForSeconds(audio.clip.length);
		
		Destroy(gameObject.GetComponent<AudioSource>());
	}
	
}
