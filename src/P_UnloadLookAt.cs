/*
 * Each frame aims this object straight down and keeps ropeEnd directly under ropeStart, preserving
 * ropeEnd's own height.
 */
using UnityEngine;

public class P_UnloadLookAt : MonoBehaviour
{
	public Transform ropeStart;
	public Transform ropeEnd;
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.LookAt(new Vector3(base.transform.position.x, -100f, base.transform.position.z));
		this.ropeEnd.position = new Vector3(this.ropeStart.position.x, this.ropeEnd.position.y, this.ropeStart.position.z);
	}
}
