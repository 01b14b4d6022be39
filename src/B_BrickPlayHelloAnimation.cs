using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class B_BrickPlayHelloAnimation : MonoBehaviour {
	public static int animationState = 0;
}
