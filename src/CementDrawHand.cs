/*
 * Pops a hand model into view and animates it using iTween and Invoke timers. Start collapses
 * scale_CTR, then ScaleIn grows it to MoveScale one second later. When the tween completes it runs
 * TurnOnAnimator, which plays the animation and then the tap particles 0.5 s after. ScaleOut
 * shrinks the hand back, and its completion destroys this object.
 */
using UnityEngine;

public class CementDrawHand : MonoBehaviour {

	public Animator hand;
	public Renderer handMesh;
	public Transform scale_CTR;
	public ParticleSystem tapPartical;
	public GameObject dragPath;
	public float MoveScale = 1f;
	public float scaleTime = 0.5f;
	
	// Use this for initialization
	void Start () {
		scale_CTR.localScale = Vector3.zero;
		Invoke("ScaleIn",1f);
	}
	
	// Update is called once per frame
	void Update () {
		// The mesh stays hidden until the scale passes 0.05, so the collapsed hand is not drawn as
		// a speck while it grows or shrinks.
		if(scale_CTR.localScale.x > 0.05f) {
			handMesh.enabled = true;
		}
		else {
			handMesh.enabled = false;
		}
	}
	void TurnOnAnimator() {
		hand.Play("Animation");
		Invoke("PlayTapPartical",0.5f);
	}
	void TurnOffAnimator() {
		Destroy(gameObject);
	}
	void PlayTapPartical() {
		if(tapPartical != null) {
			tapPartical.Play();
		}
	}
	void PlayTrailPath() {
		dragPath.SetActive(true);
	}
	void StopTrailPath() {
		dragPath.SetActive(false);
	}
	void ScaleIn()
	{
		iTween.ScaleTo(scale_CTR.gameObject,iTween.Hash("scale",new Vector3(MoveScale,MoveScale,MoveScale),"time",scaleTime,"easetype",iTween.EaseType.easeOutBack,"oncomplete","TurnOnAnimator","oncompletetarget",gameObject));
	}
	void ScaleOut()
	{
		iTween.ScaleTo(scale_CTR.gameObject,iTween.Hash("scale",Vector3.zero,"time",scaleTime,"easetype",iTween.EaseType.easeInBack,"oncomplete","TurnOffAnimator","oncompletetarget",gameObject));
	}
}
