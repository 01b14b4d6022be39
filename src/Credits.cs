/*
 * Runs a credits screen: tapping one collider tweens the camera to a target view, then a new
 * credits object is loaded and scrolls upward on its own. Tapping a back collider reverses the
 * camera move and destroys the credits object. Dragging the credits text moves a parent transform
 * the credits hang from. On release, an iTween value tween eases the scroll speed from the drag
 * speed back to normalSpeed, and then automatic scrolling resumes. LateUpdate wraps the credits
 * between the start and end markers, and the buttons fade through a material "_Opacity" float.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	Vector2 iphone5Size = new Vector2(16f,9f);
	Vector2 iphone4Size = new Vector2(3f,2f);
	Vector2 ipadSize = new Vector2(4f,3f);
	public Transform target; // tv position
	public GameObject cam;
	public GameObject credits; // tv
	public GameObject overbtn;
	public GameObject shelter;
	bool canmove = false;
	/// <summary>
	/// True only during the 2-second forward camera move (set in Trans, cleared in SetTrue), so
	/// neither Trans nor TransBack can start in that window.
	/// </summary>
	bool movetocredits = false;
	Vector3 camposition = new Vector3(0f, 0f, 0f);
	Vector3 camrotation = new Vector3(0f, 180f, 0f);
	
	public float fadeTime = 0.1f;
	
	RaycastHit hit;
	
	public GameObject btnCredits;
	float btnAlpha;
	
	public Transform targetCredit;
	
	public Transform targetParent;
	
	/// <summary>
	/// The credits' y position recorded in LateUpdate, so the next Update can measure how far a
	/// drag moved the credits in one frame.
	/// </summary>
	private float lateY;
	Transform tempParent;
	void Start () {
		btnCredits.SetActive(false);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	private void CleanMemory()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	float keyUpSpeed;
	float normalSpeed=0.15f;
	float updateSpeed;
	bool autoMovekey = false;
	void Update () {
		if(targetCredit != null)
		{
			AutoMove();
		}
		
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100)) {
				if(hit.collider.name == "LB_CREDITS_01")
				{
					// Parking targetParent at the touch point and reparenting the credits under it
					// lets later drags move targetParent and carry the credits with it.
					targetParent.position = hit.point;
					targetCredit.parent = targetParent;
				}
				if(hit.collider.name == "Credits_BackButton")
				{
					autoMovekey = false;
					Camera.main.audio.Play();
					TransBack();
					// Once destroyed, targetCredit compares equal to null, which halts AutoMove,
					// drag handling and LateUpdate wrapping until NewCredits spawns another.
					Destroy(targetCredit.gameObject,1f);
					Invoke("CleanMemory",2f);
				}
				if(hit.collider.name == "L02_CreditsButton")
				{
					Camera.main.audio.Play();
					BtnFadeOut();
					Trans();
					rate.SetActive(false);
					
				}
			}
		}
		
		if (Input.GetKey(KeyCode.Mouse0) && targetCredit!=null) {
			// Holding the button keeps auto-scroll off, and only targetParent's y follows the
			// pointer.
			autoMovekey = false;
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				if(hit.collider.name == "LB_CREDITS_01") // credits text
				{
					targetParent.position = new Vector3(targetParent.position.x ,hit.point.y,targetParent.position.z);
				}
			}
			// Drag speed comes from the last frame's movement, e.g. a rise of 0.01 at deltaTime
			// 0.02 gives 800*0.01*0.02 = 0.16.
			keyUpSpeed = 800* (targetCredit.position.y - lateY)*Time.deltaTime;
		}
		
		if(Input.GetKeyUp(KeyCode.Mouse0) && targetCredit!=null)
		{
			targetCredit.parent = transform;
			// Clamps the release speed to the range -5 to 5, so a fast flick of 7.2 becomes 5.
			if(keyUpSpeed>5)
			{
				keyUpSpeed = 5;
			}
			if(keyUpSpeed<-5)
			{
				keyUpSpeed = -5;
			}
			// Each tween step calls GetSpeedValue to move the credits, and Complete re-enables
			// auto-scroll when the speed reaches normalSpeed.
			iTween.ValueTo (targetCredit.gameObject, iTween.Hash("from", keyUpSpeed, "to", normalSpeed,"speed",8, "onupdate", "GetSpeedValue", "onupdatetarget", gameObject,"oncomplete","Complete","oncompletetarget",gameObject, "easetype", iTween.EaseType.easeOutQuad));
		}
	}
	
	void GetSpeedValue(float speed)
	{
		if(targetCredit != null)
			targetCredit.transform.Translate(new Vector3(0f,speed,0f)*Time.deltaTime);
	}
	
	void Complete()
	{
		autoMovekey = true;
	}
	
	void AutoMove()
	{
		if(autoMovekey)
		{
			targetCredit.transform.Translate(new Vector3(0f,normalSpeed*Time.deltaTime,0f));
		}
	}
	
	public Transform targetEndPOS;
	public Transform TargetStartPOS;
	Ray ray;
	float delayTime;
	void LateUpdate()
	{
		if(targetCredit != null)
		{
			delayTime = Time.deltaTime;
			lateY = targetCredit.position.y;
			// Wraps the credits so they loop: passing the end marker snaps them to the start, and
			// dropping below the start snaps them to the end.
			if(targetCredit.position.y > targetEndPOS.position.y)
			{
				targetCredit.position =TargetStartPOS.position;
			}
			if(targetCredit.position.y < TargetStartPOS.position.y)
			{
				targetCredit.position =targetEndPOS.position;
			}
		}
	}
	
	
	/// <summary>
	/// SetTrue runs when the 2-second camera tween ends and spawns the credits. The pending shelter
	/// re-enable is cancelled so the shelter stays hidden.
	/// </summary>
	void Trans() {
		if(!movetocredits) {
			// move cam to tv
			LeanTween.move(cam, target.position, 2f).setEase(LeanTweenType.easeInOutCubic);
			LeanTween.rotate(cam, target.rotation.eulerAngles, 2f).setEase(LeanTweenType.easeInOutQuart);
			Invoke("SetTrue", 2f);
			movetocredits = true;
			
			if(IsInvoking("SetBackGroundColliderActive"))
			{
				CancelInvoke("SetBackGroundColliderActive");
			}
			shelter.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the camera to its local origin facing 180 degrees on y. The main button fades in at
	/// 2 seconds and the shelter returns at 2.5 seconds, with any earlier pending call replaced.
	/// </summary>
	void TransBack() {
		if(!movetocredits) {
			BtnFadeOut_BACK();
			canmove = false;
			movetocredits = false;
			// lerp cam back to original place
			LeanTween.moveLocal(cam, camposition, 2f).setEase(LeanTweenType.easeInOutCubic);
			LeanTween.rotateLocal(cam, camrotation, 2f).setEase(LeanTweenType.easeInOutQuart);
			
			Invoke("BtnFadeIn", 2f);
			if(IsInvoking("SetBackGroundColliderActive"))
			{
				CancelInvoke("SetBackGroundColliderActive");
				Invoke("SetBackGroundColliderActive", 2.5f);
			}
			else
			{
				Invoke("SetBackGroundColliderActive", 2.5f);
			}
		}
	}
	
	void SetBackGroundColliderActive()
	{
		shelter.SetActive(true);
	}
	
	void SetTrue()
	{
		canmove = true;
		movetocredits = false;
		BtnFadeIn_BACK();
	}
	
	
	
	void BtnFadeIn()
	{
		iTween.ValueTo (btnCredits, iTween.Hash("from", 0, "to", 1, "time", 0.1f, "onupdate", "GetAphaValue", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
		btnCredits.collider.enabled = true;
	}
	void BtnFadeOut()
	{
		iTween.ValueTo (btnCredits, iTween.Hash("from", 1, "to", 0, "time", 0.1f, "onupdate", "GetAphaValue", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
		btnCredits.collider.enabled = false;
	}
	void GetAphaValue(float alpha)
	{
		btnAlpha = alpha;
		btnCredits.renderer.material.SetFloat("_Opacity", btnAlpha);
	}
	public Collider backgroundCollider;
	public GameObject rate;
	
	void BtnFadeIn_BACK()
	{
		NewCredits();
		// This overrides the 10- and 50-unit offsets applied in NewCredits, so the credits always
		// begin at TargetStartPOS.
		targetCredit.position = TargetStartPOS.position;
		backgroundCollider.enabled = true;
		autoMovekey = true;
		iTween.ValueTo (overbtn, iTween.Hash("from", 0, "to", 1, "time", 0.1f, "onupdate", "GetAphaValue_BACK", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
		overbtn.collider.enabled = true;
	}
	void BtnFadeOut_BACK()
	{
		backgroundCollider.enabled = false;
		autoMovekey = false;
		iTween.ValueTo (overbtn, iTween.Hash("from", 1, "to", 0, "time", 0.1f, "onupdate", "GetAphaValue_BACK", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
		overbtn.collider.enabled = false;
	}
	void GetAphaValue_BACK(float alpha)
	{
		btnAlpha = alpha;
		overbtn.renderer.material.SetFloat("_Opacity", btnAlpha);
	}
	
	public Transform creditInstancePOS;
	/// <summary>
	/// If the screen size matches none of the three branches, targetCredit is left as it was.
	/// </summary>
	void NewCredits()
	{
		if(RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._16to9)
		{
			targetCredit = ((GameObject)Instantiate (Resources.Load ("creditsRoot"), TargetStartPOS.position+new Vector3(0f,10f,0f), TargetStartPOS.rotation)).transform;
			targetCredit.transform.Translate(new Vector3(0f,50f,0f));
		}
		else if(RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._3to2)
		{
			targetCredit = ((GameObject)Instantiate (Resources.Load ("creditsRoot"), TargetStartPOS.position+new Vector3(0f,10f,0f), TargetStartPOS.rotation)).transform;
			targetCredit.transform.Translate(new Vector3(0f,50f,0f));
		}
		else if(RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._4to3)
		{
			targetCredit = ((GameObject)Instantiate (Resources.Load ("creditsRoot"), TargetStartPOS.position, TargetStartPOS.rotation)).transform;
		}
	}
}
