using UnityEngine;

/// <summary>
/// Tells which of the three supported aspect ratios the screen is nearest to.
/// </summary>
public class RR_ScreenState : MonoBehaviour {

	public enum EScreenSize { _16to9, _3to2, _4to3 }

	public static EScreenSize GetScreenSize () {
		float aspect = (float)Screen.width / Screen.height;
		if (Mathf.Abs(aspect - 16f / 9f) < Mathf.Abs(aspect - 1.5f)) {
			return EScreenSize._16to9;
		}
		if (Mathf.Abs(aspect - 1.5f) < Mathf.Abs(aspect - 4f / 3f)) {
			return EScreenSize._3to2;
		}
		return EScreenSize._4to3;
	}
}
