using UnityEngine;

public class P_HydraulicsLookAt : MonoBehaviour {
	
	public Transform target;
	public Transform lookVector;

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		if (lookVector != null)
			{
				// The up direction passed here is lookVector's world position, not a point to
				// face.
				transform.LookAt(target, lookVector.position);
			}
		else
			{
				transform.LookAt(target);
			}
	}
}
