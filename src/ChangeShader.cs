using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class ChangeShader : MonoBehaviour {
	public static Color colors = new Color(0.98f, 0.98f, 0.98f);
}
