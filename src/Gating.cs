/*
 * Runs an in-game rate prompt. Delay instantiates a language-specific prompt prefab under root and
 * stores it in rate. FindBtn picks the cancel button, the rate button and two texts out of that
 * prefab, and AddBtn later gives both buttons colliders and the names that Update checks for.
 * Update raycasts each mouse press. Hitting the rate button swaps the intro text for text_new and
 * arms a swipe check, and a fast, mostly downward drag then calls XcodeSDK.Rate and hides the
 * prompt a second later. Cancel, a sent rating or FromXcode destroys rate, enables entercollider
 * and sets isactive false, which stops Update.
 */
using UnityEngine;

public class Gating : MonoBehaviour
{
	private Ray ray;
	private RaycastHit hit;
	public Transform root;
	private GameObject bt_rate,bt_cancel;
	private GameObject text_intro,text_new;
	public GameObject rate;
	public GameObject entercollider;
	/// <summary>
	/// Set once the rate button is hit and never cleared, so later drags are measured too.
	/// </summary>
	private bool hitrate;

	/// <summary>
	/// Previous pointer sample; Vector2.zero means no sample yet, so a press at exactly the screen
	/// origin counts as none.
	/// </summary>
	Vector2 startp = Vector2.zero;
	Vector2 top = Vector2.zero;
	/// <summary>
	/// Cleared after cancel, a sent rating or FromXcode; while false, Update ignores all input.
	/// </summary>
	private bool isactive= true;
	
	void Start ()
	{
	


	}
	
	void Update ()
	{
		if (isactive) {
				if (Input.GetKeyDown (KeyCode.Mouse0)) {
						ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast (ray, out hit)) {
								// These names only exist after AddBtn has renamed the buttons and
								// given them colliders the raycast can hit.
								if (hit.collider.name == "newrate") {
										Destroy (bt_rate);
										Destroy (text_intro);
										text_new.SetActive (true);
										startp = Input.mousePosition;
										hitrate = true;
								}
								if (hit.collider.name == "newcancel") {
										HideRate ();
										isactive = false;
								}
						}

				}
			
				if (Input.GetKey (KeyCode.Mouse0)) {
						top = Input.mousePosition;
						// Skips the first held frame after a release, when no previous sample
						// exists.
						if (startp != Vector2.zero) {
								if (hitrate) {
										float tempx = startp.x - top.x;
										float tempy = startp.y - top.y;
										// Screen y grows upward, so a positive difference means
										// the pointer moved down.
										if (tempy > 0f) {
												tempx = Mathf.Abs (tempx);
												tempy = Mathf.Abs (tempy);
												if (tempx < tempy) {
							
														// Distance is measured since the previous frame, not
														// since the press, because startp moves to top every
														// frame. For example, startp (100,300) and top
														// (105,270) give |dx| 5 < |dy| 30 and a length of
														// about 30.4, which exceeds 20 and sends the rating.
														float length = Vector2.Distance (startp, top);
														if (length > 20f) {
																print (length);
																SendXcode ();
																isactive = false;
																// HideRate is invoked by name, so renaming it breaks
																// this call; isactive is already false, so the swipe
																// cannot fire again during the delay.
																Invoke ("HideRate", 1f);
														}
												}
										}
								}
						}
						startp = top;
				}
				if (Input.GetKeyUp (KeyCode.Mouse0)) {
						startp = Vector2.zero;
						top = Vector2.zero;
				}
		}
	}
	void ShowRate(){	
	
	}
	void HideRate(){
			
		// Destroying rate removes the whole prompt, including the buttons that Update raycasts
		// for.
		Destroy(rate);
		entercollider.SetActive(true);
	}
	
	void SendXcode()
	{
		XcodeSDK.Rate();
	}
	
	void FromXcode()
	{
		HideRate ();
		isactive = false;
	}
	
	void FindBtn()
	{

		// Needs rate to be set, with a third child holding at least four children: index 0 cancel,
		// 1 new text, 2 rate button, 3 intro text.
		bt_cancel = rate.transform.GetChild (2).gameObject.transform.GetChild (0).gameObject;
		bt_rate = rate.transform.GetChild (2).gameObject.transform.GetChild (2).gameObject;
		text_intro = rate.transform.GetChild (2).gameObject.transform.GetChild (3).gameObject;
		text_new = rate.transform.GetChild (2).gameObject.transform.GetChild (1).gameObject;
		if (text_new) {
						text_new.SetActive (false);
				}
				// AddBtn runs a second later, so the buttons cannot be hit before then.
				Invoke ("AddBtn", 1f);

	
	}
	
	void AddBtn(){
		if (bt_rate) {
			// The string overload of AddComponent attaches a collider so that Physics.Raycast in
			// Update can hit the button.
			bt_rate.AddComponent ("BoxCollider");
			bt_rate.name = "newrate";
		}
		if (bt_cancel) {
			bt_cancel.AddComponent ("BoxCollider");
			bt_cancel.name = "newcancel";
		}

	
	}
	
	
	void Delay()
	{	
		// Each branch loads a prefab from Resources/app and places it under root with zero local
		// position and rotation; Thai, Unknown and every unlisted language use the English prefab.
		if (Application.systemLanguage == SystemLanguage.Chinese )
		{
		
			GameObject rate = Instantiate(Resources.Load("app/CHINESE")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);
		
		}
		else if (Application.systemLanguage == SystemLanguage.English  )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/ENGLISH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Spanish  )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/SPANISH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.French  )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/FRENCH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Italian  )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/ITALIAN")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Japanese  )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/JAPANESE")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Korean   )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/KOREAN")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Dutch   )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/DUTCH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Portuguese    )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/PORTUGUESE")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Russian    )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/RUSSIAN")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Swedish   )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/SWENDISH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Thai   )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/ENGLISH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		else if (Application.systemLanguage == SystemLanguage.Turkish   )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/TURKISH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}		
		else if (Application.systemLanguage == SystemLanguage.German   )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/GERMAN")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}		
		else if (Application.systemLanguage == SystemLanguage.Unknown    )
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/ENGLISH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}		
		else 
		{			
		
			GameObject rate = Instantiate(Resources.Load("app/ENGLISH")) as GameObject;
			rate.transform.parent = root;
			rate.transform.localPosition = new Vector3(0,0,0);
			rate.transform.localEulerAngles = new Vector3(0,0,0);

		}
		// The prompt just put under root is the one FindBtn and HideRate work on.
		rate = root.GetChild(root.childCount - 1).gameObject;
		
	}
}
