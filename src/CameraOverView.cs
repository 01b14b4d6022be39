using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class CameraOverView : MonoBehaviour {
	public static int cameraState = 0;
	public static bool cameraInOverview = false;
	public static bool camerafirstinto = false;
	public static bool rain = false;
}
