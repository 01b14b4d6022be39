// Stand-in for LeanTween's path component: the points a LeanTween path move passes through.
using UnityEngine;

public class LeanTweenPath : MonoBehaviour {
	public Vector3[] vec3;
}
