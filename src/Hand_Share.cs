/*
 * Drives a hand model through timed grow, move and shrink steps, choosing its route by its own
 * name and the shared CameraOverView.cameraState. Start zeroes scale_CTR and schedules every step
 * with Invoke. Names containing "Cement_shuini_hand_an", or any hand while cameraState is 4, take
 * the paint route: PaintScaleIn's tween completion plays the animation, and PaintScaleOut's
 * completion destroys the object. Other hands follow a fixed timeline of grow, move, path effect
 * and shrink, after which the root is destroyed. Update hides the mesh below canSeeScale and
 * destroys the object when cameraState is 0.
 */
using UnityEngine;

public class Hand_Share : MonoBehaviour
{

		public Animator hand;
		public GameObject rootObj;
		public Transform target;
		public Transform handMain;
		public Renderer handMesh;
		public Transform handTarget;
		public Transform handTarget2;
		public TrailRenderer handPath;
		public ParticleSystem tapParticle;

		public Transform scale_CTR;
		public float startScale;
		public float canSeeScale;
		public float MoveScale;
		public float moveTime;
		public float scaleTime = 0.5f;
		public float scaleOutTime = 4f;
		public float destroyTime = 5.5f;
		public float startRenderPathTime = 2.6f;
		public float stopRenderPathTime = 3.5f;
		
		// Use this for initialization
		void Start ()
		{
				scale_CTR.localScale = new Vector3 (0f, 0f, 0f);
				// For drag hands in camera state 3, target moves to the scene object named
				// RoofHandTargetPosition, shifted by (2.5, -4, 0) once CraneControl.beamNumberOut
				// reaches 5.
				if(CameraOverView.cameraState == 3 && name.Contains("drag")) {
					if(CraneControl.beamNumberOut < 5) {
						target.position = GameObject.Find("RoofHandTargetPosition").transform.position;
					}
					else {
						target.position = GameObject.Find("RoofHandTargetPosition").transform.position + new Vector3(2.5f,-4f,0f);
					}
					
				}
				
				if (CameraOverView.cameraState != 4) {
						if (name.Contains ("Cement_shuini_hand_an")) {
								Invoke ("PaintScaleIn", 1f);
						} else {
								// With default values, ScaleIn runs at 1 s and itself queues
								// HandStart at 1.5 s and MoveHand at 2.5 s. The path effect runs
								// from 2.6 s to 3.5 s, HandStart and MoveHand run again at 3 s,
								// ScaleOut runs at 4 s, and the root is destroyed at 5.5 s.
								Invoke ("ScaleIn", 1f);
								Invoke ("MoveHand", 3f);
								Invoke ("HandStart", 3f);
								Invoke ("StartRenderPath", startRenderPathTime);
								Invoke ("ScaleOut", scaleOutTime);
								Invoke ("StopRenderPath", stopRenderPathTime);
								Destroy (transform.root.gameObject, destroyTime);
						}
				} else {
						Invoke ("PaintScaleIn", 1f);
				}
				
				
				
		}
		void HandAnimationEnd ()
		{
				PaintScaleOut ();
		}
	void StopPaintTrailRender() {
		StopRenderPath();
	}
	void StartTrailRender() {
		StartRenderPath();
	}
		void TurnOnAnimator ()
		{
				hand.Play ("Animation");
		}
		void TurnOffAnimator ()
		{
				Destroy (gameObject, 1f);
		}
		void PaintScaleIn ()
		{
		iTween.ScaleTo (scale_CTR.gameObject, iTween.Hash ("scale", new Vector3 (MoveScale, MoveScale, MoveScale), "time", scaleTime, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "TurnOnAnimator", "oncompletetarget", gameObject));
		}
		void PaintScaleOut ()
		{
		iTween.ScaleTo (scale_CTR.gameObject, iTween.Hash ("scale", Vector3.zero, "time", scaleTime, "easetype", iTween.EaseType.easeInBack, "oncomplete", "TurnOffAnimator", "oncompletetarget", gameObject));
		}
		/// <summary>
		/// Emission and the trail are switched off first so nothing keeps drawing while the hand
		/// shrinks; the root goes 1 s later, after the default 0.5 s shrink.
		/// </summary>
		void DestryThis ()
		{
				if (tapParticle != null) {
						tapParticle.enableEmission = false;
				}
				if (handPath != null) {
						handPath.enabled = false;
				}

				ScaleOut ();
				Destroy (transform.root.gameObject, 1f);
		}
		void Update ()
		{
						if (CameraOverView.cameraState == 0) {
								Destroy (gameObject);
						}
			if (scale_CTR.localScale.x < canSeeScale) {
				handMesh.renderer.enabled = false;
			}
			else {
				handMesh.renderer.enabled = true;
			}
			
		}
		void StartRenderPath ()
		{
				// Tap hands use tapParticle and all others the handPath trail, so each kind needs
				// its own reference assigned.
				if (name.Contains ("tap")) {
						tapParticle.Play ();
				} else {
						handPath.enabled = true;
				}
		}
		void StopRenderPath ()
		{
				if (name.Contains ("tap")) {
						tapParticle.Stop ();
				} else {
						handPath.enabled = false;
				}
		}
		void HandStart ()
		{
				hand.Play ("Start");
		}
		void HandEnd ()
		{
				hand.Play ("End");
		}
		void ScaleIn ()
		{
				iTween.ScaleTo (scale_CTR.gameObject, iTween.Hash ("scale", new Vector3 (MoveScale, MoveScale, MoveScale), "easetype", iTween.EaseType.easeOutBack, "time", scaleTime));
				Invoke ("HandStart", 0.5f);
				Invoke ("MoveHand", 1.5f);
		}
		void ScaleOut ()
		{
				iTween.ScaleTo (scale_CTR.gameObject, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "easetype", iTween.EaseType.easeInBack, "time", scaleTime));
				Invoke ("HandEnd", 0.5f);
		}
		void MoveHand ()
		{
			// Drag hands in state 5 zigzag to handTarget2, then handTarget, then handTarget2
			// again, using 2 s linear moves that start at 0.1, 2.1 and 4.2 s, so each move begins
			// about when the previous one ends.
			if(CameraOverView.cameraState == 5 && name.Contains("drag")) {
					Invoke("MoveToTarget2",0.1f);
					Invoke("MoveToTarget3",2.1f);
					Invoke("MoveToTarget4",4.2f);
				}
			else {
				iTween.MoveTo (handMain.gameObject, handTarget.position, moveTime);
			}
		}
	
	void MoveToTarget2() {
		iTween.MoveTo(handMain.gameObject,iTween.Hash("position",handTarget2.position,"easetype",iTween.EaseType.linear,"time",2));
	}
	void MoveToTarget3() {
		iTween.MoveTo(handMain.gameObject,iTween.Hash("position",handTarget.position,"easetype",iTween.EaseType.linear,"time",2));
	}
	void MoveToTarget4() {
		iTween.MoveTo(handMain.gameObject,iTween.Hash("position",handTarget2.position,"easetype",iTween.EaseType.linear,"time",2));
	}
	
}
