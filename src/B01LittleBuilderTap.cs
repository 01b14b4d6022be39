using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class B01LittleBuilderTap : MonoBehaviour {
	public static bool cementFlow = false;
	public static bool windkey = false;
}
