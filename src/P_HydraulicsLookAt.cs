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
				// Up points from this object towards lookVector, which is not a point to face.
				transform.LookAt(target, lookVector.position - transform.position);
			}
		else
			{
				transform.LookAt(target);
			}
	}
}
