using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class F_Roof_PlasticCover : MonoBehaviour {
	public static int plasticTimes = 0;
}
