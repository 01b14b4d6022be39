using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class FlowController : MonoBehaviour {
	public static float cementSpeed = 0.1f;
}
