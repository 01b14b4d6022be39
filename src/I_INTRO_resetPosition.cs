/*
 * Pins this object to its parent's origin every frame.
 */
using UnityEngine;

public class I_INTRO_resetPosition : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		this.transform.localPosition = Vector3.zero;
	}
}
