/*
 * Drives one tutorial hand prompt from its appearance to its destruction. When
 * CameraOverView.cameraState matches sceneState, MoveHand starts 1.7 s later and runs a timed
 * chain of Invokes: trail, fade-in, move material, Start animation, slide to EndPosition, then
 * stop material, fade-out and destruction. A held mouse button, or a return to cameraState 0, ends
 * the prompt early.
 */
using UnityEngine;

public class UI_Tutorial : MonoBehaviour {
	
	public Transform startPosition;
	public Transform EndPosition;
	public Transform handStarPosition;
	
	public Animator handAn;
	
	public GameObject handMain;
	public GameObject handMesh;
	public Material startStateMat;
	public Material moveStateMat;
	public Material endStateMat;
	
	private bool key;
	
	public int sceneState;
	
	public float time;
	public float trilRenderTime = 0.2f;
	
	public float fadeOutTime = 2f;
	
	private float times;
	
	private bool particleKey;
	public ParticleSystem tapParticle;
	
	public GameObject TrailRenderOBJ;
	// Use this for initialization
	void Start () {
		// In the roof scene, the start point takes the crane hook's position as it is when the
		// prompt spawns.
		if (sceneState == 3)
			{
				startPosition.position = GameObject.Find("F02_Crane:Hook").transform.position;
			}
	}
	
	// Update is called once per frame
	void Update () {
		
		// particleKey limits this to the first frame in which the animator reports the Start
		// state.
		if (!particleKey)
			{
				if (handAn.GetCurrentAnimatorStateInfo(0).IsName("Start"))
				{
					particleKey = true;
					if (tapParticle != null)
						{
							if (gameObject.name.Contains("tap") || sceneState == 1 || sceneState == 3)
							{
								if (!IsInvoking("PlayTapParticle"))
									{
										Invoke("PlayTapParticle", 0.5f);
									}
							}
						}

				}
			}

		// Switches to the stop material shortly after the press and destroys the prompt about 0.2
		// s later.
		if (Input.GetKey(KeyCode.Mouse0))
			{
				Invoke("ChangeToShaderStop", 0.01f);
				// Hands using the H03_Hand_002 material are not faded here or in FadeIn and
				// FadeOut.
				if (handMesh.renderer.material.name.Contains("H03_Hand_002") == false)
					{
						iTween.FadeTo(handMesh.gameObject, 0, 0.2f);
					}
				Invoke("DestroyHand", 0.2f);
			}
		
		if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				MoveHand();
			}
		
		if (CameraOverView.cameraState == sceneState)
			{
				if (key == false)
					{
						key = true;
						Invoke("MoveHand",1.7f);
					}
			}
		
		if (CameraOverView.cameraState == 0)
			{
				DestroyHand();
			}
	}
	
	void PlayTapParticle()
		{
			tapParticle.Play();
		}
	
	void FadeIn()
		{
			if (handMesh.renderer.material.name.Contains("H03_Hand_002") == false)
						{
							iTween.FadeTo(handMesh.gameObject, 1, 0.1f);
						}
		}
		
	void ChangeToShaderMove()
		{
			handMesh.renderer.material = moveStateMat;
		}
		
	void Move()
		{
			// Tap prompts stay in place; only the others slide, over 2 s.
			if (gameObject.name.Contains("tap") == false)
				{
					iTween.MoveTo(handMain, iTween.Hash("position", EndPosition, "easetype", iTween.EaseType.easeOutExpo, "time", 2));
				}
		}
		
	void PlayStart()
		{
			handAn.Play("Start");
		}
		
	void PlayEnd()
		{
			if (TrailRenderOBJ.activeSelf == true)
				{
					TrailRenderOBJ.SetActive(false);
				}
			handAn.Play("End");
		}
		
	void ChangeToShaderStop()
		{
			handMesh.renderer.material = endStateMat;
			FadeOut();
		}
		
	void FadeOut()
		{
			if (handMesh.renderer.material.name.Contains("H03_Hand_002") == false)
						{
							iTween.FadeTo(handMesh.gameObject, 0, 0.1f);
						}
			Invoke("DestroyHand", 0.8f);
		}
		
	/// <summary>
	/// Delays count from this call: trail after trilRenderTime, move material at 0.2 s, Start
	/// animation at 0.6 s, slide at time, then at fadeOutTime the stop material and FadeOut, which
	/// destroys the object 0.8 s later.
	/// </summary>
	void MoveHand()
		{
			Invoke("StartTraiRender", trilRenderTime);
			handMain.transform.position = handStarPosition.position;
			FadeIn();
			Invoke("ChangeToShaderMove", 0.2f);
			Invoke("PlayStart", 0.6f);
			Invoke("Move", time);
			Invoke("ChangeToShaderStop", fadeOutTime);
		}
		
	void DestroyHand()
		{
			Destroy(gameObject);
		}
	
	void StartTraiRender ()
		// camera == 1   trailrendererOBJ == null
		{
			if (sceneState != 1 && TrailRenderOBJ != null)
				{
					TrailRenderOBJ.SetActive(true);
				}
		}
}
