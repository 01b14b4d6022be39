using UnityEngine;

/// <summary>
/// Holds the stars won in each scene and shows those of the scene in CameraOverView.cameraState
/// through UI_UpdateStar on the same object.
/// </summary>
public class UI_Star : MonoBehaviour {
	public static int starCountPaint = 0;
	public static int starCountDig = 0;
	public static int starCountUnload = 0;

	void UpdateStar () {
		int count = 0;
		if (CameraOverView.cameraState == 2) {
			count = starCountDig;
		} else if (CameraOverView.cameraState == 4) {
			count = starCountPaint;
		} else if (CameraOverView.cameraState == 7) {
			count = starCountUnload;
		}
		gameObject.SendMessage("Show" + count + "Star");
	}

	void PlayStarAudio () {
		audio.Play();
	}
}
