using UnityEngine;

/// <summary>
/// The dig scene's truck: MoveGo drives it away to awayPosition and reverses it back to where it
/// stood. The static flags tell C_Dig_Animation where it is in that trip.
/// </summary>
public class TruckMove : MonoBehaviour {
	public static bool isgoing = false;
	public static bool isback = false;
	public static bool backing = false;
	public static bool istruckrun = false;

	public Transform awayPosition;
	public float moveTime = 3f;
	private Vector3 homePosition;

	void Start () {
		homePosition = transform.position;
	}

	void MoveGo () {
		isgoing = true;
		istruckrun = true;
		iTween.MoveTo(gameObject, iTween.Hash("position", awayPosition.position, "time", moveTime, "easetype", iTween.EaseType.easeInQuad, "oncomplete", "MoveBack"));
	}

	void MoveBack () {
		backing = true;
		iTween.MoveTo(gameObject, iTween.Hash("position", homePosition, "time", moveTime, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "Back"));
	}

	void Back () {
		isgoing = false;
		istruckrun = false;
		isback = true;
	}
}
