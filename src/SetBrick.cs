using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class SetBrick : MonoBehaviour {
	public static bool touchBrick = false;
	public static bool touchCementPool = false;
	public static float dropTime = 0.0f;
	public static bool brickAtHand = false;
}
