/*
 * Runs a crane that, while CameraOverView.cameraState is 3, fetches five beams in order from
 * beamObj, places each on its matching beamTarget on the house, then lifts roofParty onto
 * roofPartyTarget. Update reads presses and releases to choose manual steering (hook area) or arm
 * dragging. FixedUpdate then runs DragArm, LookAtHitPoint, GetBeam and SetBeam in that order,
 * moving craneTarget with iTween. A fetched load hangs from hookJoint until placement snaps it to
 * its target and advances p and beamNumber together. Static flags share crane progress with other
 * scripts and are reset in Start.
 */
using UnityEngine;

public class CraneControl : MonoBehaviour
{
	
	/// <summary>
	/// Set when GetBeam starts lifting a beam and cleared after placement; a tap uses it to choose
	/// automatic fetching or automatic setting.
	/// </summary>
	public static bool beamOnHook=false;
	public float drag=1;
	/// <summary>
	/// While true the crane steers itself to beam p; a press on the tap layer, a finished placement
	/// or a roof piece drop clears it.
	/// </summary>
	public static bool autoWork=false;
	public Transform craneSRT;
	
	public  GameObject hookGuide;
	
	public  static bool autoSetBeam=false;
	/// <summary>
	/// BeamCurrentState writes entries 1 to 5, entry i for beam i-1; entries 0 and 6 keep the value
	/// Start gave them.
	/// </summary>
	public static bool[] beamOnTarget=new bool[7];
	/// <summary>
	/// Count of placed beams; GetBeam copies it into p, and both are incremented together after
	/// each placement, so they stay equal.
	/// </summary>
	private int beamNumber=0;
	public static  bool roofPartyOnHook=false;
	public  static bool roofPartyAtTarget=false;
	
	/// <summary>
	/// Copy of p published in LateUpdate for other scripts.
	/// </summary>
	public static int beamNumberOut=0;
	public float cameraZNear=45;
	
	public float craneSpeed=4;
	/// <summary>
	/// craneSpeed as set in Start, restored by SetCraneAutoWorkSpeed once automatic moves, which
	/// use 2.5, stop.
	/// </summary>
	private float dragSpeed=4;
	
	public ConfigurableJoint hookJoint;
	/// <summary>
	/// Body hookJoint is attached to whenever nothing is carried.
	/// </summary>
	public Rigidbody tempObj;
	public GameObject mainRoot;
	
	public  GameObject hook;
	public  GameObject hookRotation;
	public GameObject[] beamObj=new GameObject[5];
	private float[] distance=new float[5];
	
	public  GameObject[] beamTarget=new GameObject[5];
	public GameObject house;
	
	/// <summary>
	/// TapToAutoWork sets this to 0.5 during automatic moves and 1.3 otherwise; SetBeam uses it
	/// only while autoSetBeam is set.
	/// </summary>
	private  float beamTargetDistance=1.3f;//離目標物距離多近會自動放
	private Ray ray;
	private Ray ray2;
	private Ray ray3;
	
	private RaycastHit hit;
	private RaycastHit hit2;
	
	private RaycastHit hit3;
	public  LayerMask layer_wall;
	
	public LayerMask layer_crane;

	public  LayerMask layer_tap;
	
	public GameObject craneTarget;
	public GameObject craneSlider;
	
	/// <summary>
	/// Index of the current beam, 0 to 4; from 5 on the beams are done and the roof piece is
	/// handled.
	/// </summary>
	private int p=0;
	private int p2=0;
	private bool tempAutoWork=false;
	private bool tempAutoSetBeam=false;
	/// <summary>
	/// Screen position at press; a release within 12 pixels of it counts as a tap rather than a
	/// drag.
	/// </summary>
	private Vector3 keyDownPosition;
	public GameObject guide;
	
	public Collider bigWall;
	public Transform wall;
	
	private float X;
	private float Y;
	public Animator littleBuilder6y;
	private Vector3 correctHitPoint;
	private Ray rayKeyDown;
	private RaycastHit hitKeyDown;
	public  LayerMask layerControlArea;
	
	/// <summary>
	/// True while a press that began on HookUpDown is held; lets LookAtHitPoint steer the target
	/// with the pointer.
	/// </summary>
	private bool controlArea;
	public Transform roofParty;
	
	public Transform roofPartyTarget;
	
	private bool roofPartyKey;
	private Vector3 correctHitPointLocal;
	public Transform craneTargetParent;
	
	/// <summary>
	/// True while iTween carries craneTarget to a beam or the roof piece; it blocks DragArm and
	/// LookAtHitPoint and is published as F_Roof_CraneAudios.hookState.
	/// </summary>
	private bool movingToGetBeam;
	
	/// <summary>
	/// Counts physics steps in which a held beam is within 2 units of the guide; manual placement
	/// fires on the sixth.
	/// </summary>
	private  int SetBeamtimecount;
	
	private bool roofPartyHandKey;
	public Collider craneArmWall;
	
	/// <summary>
	/// True while a press that began on the crane arm is held.
	/// </summary>
	private bool touchArmWall;
	
	private Ray rayCraneArm;
	
	private RaycastHit hitCraneArm;
	
	public LayerMask layerArmWall;
	
	public Transform dragArmGetBeamPOS;
	
	public Transform dragArmSetBeamPOS;
	
	public AudioSource beamAudios;
	
	public AudioClip clipDropBeam;
	public AudioClip clipDropRoofParty;
	public AudioClip getBeamClip;
	
	/// <summary>
	/// True from RoofPartyConnectJoint until SetRoofParty drops the roof piece.
	/// </summary>
	private bool roofPartyAtHand;
	
	public Transform getBeamPosition;
	
	
	
	// Use this for initialization
	void  Start ()
	{
		  
		 // Static fields outlive a scene reload, so every flag is cleared here before this
		 // instance uses them.
		 F_Roof_LittleBuilderEvent.coverStep=1;
		  beamOnHook=false;
		  autoWork=false;
		  autoSetBeam=false;
		 for(int i=0;i<beamOnTarget.Length;i++)
         { beamOnTarget[i]=false;}
		 roofPartyOnHook=false;
		 roofPartyAtTarget=false;
		// Attaches the hook to the placeholder body and locks its linear motion before any load is
		// hooked.
		SetConfigurableJointData(tempObj);
		dragSpeed=craneSpeed;
		
}
	
	void TapToSetRoofParty()
	{
	
		
	}
	
	void SetMessageToRoofParty()
	{
		GameObject.Find("H_UI").SendMessage("ShowRoofParty");
	}		
	
	void Update()
	{
		// p reaches 5 after the fifth beam is placed; roofPartyHandKey makes the UI message go out
		// once, one second later.
		if(p==5)
		{
			if(!roofPartyHandKey)
			{
				roofPartyHandKey=true;
				Invoke("SetMessageToRoofParty",1f);
				
			}
			
		}
		
		if(CameraOverView.cameraState==3)
		{
			// Taps and releases are read once a frame here, as a frame may run no physics step.
			TapToAutoWork();
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
		rayKeyDown=Camera.main.ScreenPointToRay(Input.mousePosition);
		// The collider hit on the control layer picks the mode: hook steering or arm dragging.
		if(Physics.Raycast(rayKeyDown,out hitKeyDown,Mathf.Infinity,layerControlArea.value))
		{
			
			//選擇橫
			if(hitKeyDown.collider.name =="HookUpDown")
			{
				//鉤子
				controlArea=true;
				// Hook mode hides the arm wall and shows the walls that LookAtHitPoint's
				// layer_wall raycast needs.
				craneArmWall.enabled=false;
				wall.gameObject.SetActive(true);
				bigWall.gameObject.SetActive(true);
				
			}
			else if(hitKeyDown.collider.name =="F02_Crane:CraneArm")
			{
				// Arm mode does the reverse, and parents craneTargetParent to mainRoot so the
				// target turns with the arm while dragging.
				craneArmWall.enabled=true;
				wall.gameObject.SetActive(false);
				bigWall.gameObject.SetActive(false);
				touchArmWall=true;
				
				craneTargetParent.parent=mainRoot.transform;
			}
		}
		}
		
		// Release ends both modes, tries to drop a carried roof piece, and parents
		// craneTargetParent back to craneSRT.
		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
				touchArmWall=false;
				controlArea=false;
				SetRoofParty();
			
					craneTargetParent.parent=craneSRT;
				
			
			
		}
		}
		
		// Guide also runs in state 0 so it can hide the marker after leaving state 3.
		if(CameraOverView.cameraState ==3||CameraOverView.cameraState ==0)
		{
		Guide();
		
		
		}
		
	}
	
	void DragArm()
	{
		// Yaw the arm toward the point hit on the arm wall; the hit's height is replaced by
		// mainRoot's own, so it turns only about the vertical axis.
		if(touchArmWall&&!movingToGetBeam)
		{
			rayKeyDown=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(rayKeyDown,out hitKeyDown,Mathf.Infinity,layerArmWall.value))
			{
				mainRoot.transform.LookAt(new Vector3(hitKeyDown.point.x,mainRoot.transform.position.y,hitKeyDown.point.z));
				
				// With an empty hook the slider goes to local x -10.074 and the target 5 below it
				// (7 in the roof piece phase); with the roof piece held or placed, x -6.6 and 1.3
				// below.
				if(!beamOnHook)
				{
					
					if(beamNumber<5)
					{
						
						iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,5f,0),1.4f);
						iTween.MoveUpdate(craneSlider,iTween.Hash("x",-10.074f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
					}
					else 
					{
						if(!roofPartyAtHand&&!roofPartyAtTarget)
						{
						iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,7f,0),1.4f);
						iTween.MoveUpdate(craneSlider,iTween.Hash("x",-10.074f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
						}
						else
						{
							SetRoofParty();
				
							iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,1.3f,0),1.4f);
							iTween.MoveUpdate(craneSlider,iTween.Hash("x",-6.6f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
						}
					}
				}
				
				// With a beam on the hook, each beam has its own slider x: -10.8, -9, -8, -7, -6
				// for beams 0 to 4, with the target 2 below the slider.
				if(beamOnHook)
				{
					if(beamNumber==0)
					{
																
						iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,2f,0),1.4f);
						iTween.MoveUpdate(craneSlider,iTween.Hash("x",-10.8f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
					}
					else if(beamNumber==1)
					{
						iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,2f,0),1.4f);
						iTween.MoveUpdate(craneSlider,iTween.Hash("x",-9f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
					}
					else if(beamNumber==2)
					{
						iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,2f,0),1.4f);
						iTween.MoveUpdate(craneSlider,iTween.Hash("x",-8f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
					}
					else if(beamNumber==3)
					{
						iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,2f,0),1.4f);
						iTween.MoveUpdate(craneSlider,iTween.Hash("x",-7f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
					}
					else if(beamNumber==4)
					{
						iTween.MoveUpdate(craneTarget,craneSlider.transform.position-new Vector3(0,2f,0),1.4f);
						iTween.MoveUpdate(craneSlider,iTween.Hash("x",-6f,"y",0,"z",0,
																   "time",1.4f,"islocal",true ));
					}
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		
		
		// Dragging runs first; LookAtHitPoint is skipped while dragging or fetching, and the speed
		// update comes last so the next step uses it.
		if(CameraOverView.cameraState ==3)
		{
			DragArm();
				
				if(!movingToGetBeam&&!touchArmWall)
				{
					
		 			LookAtHitPoint();
				}
			
		GetBeam();
		SetBeam();
		SetCraneAutoWorkSpeed();
			
		}
		
	}
	
	
	
	
	void LookAtHitPoint()
	{
		
		// Runs while the pointer is held or an automatic mode is on.
		if(Input.GetKey(KeyCode.Mouse0)||autoWork||autoSetBeam)
		{//按下畫面		
			
			if(Input.GetKey(KeyCode.Mouse0))
			{
				// The ray is renewed only while the pointer is held; automatic modes reuse the
				// last ray, and the hit point is overwritten below anyway.
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			}
			if (Physics.Raycast(ray,out hit, Mathf.Infinity, layer_wall.value)||autoWork||autoSetBeam)
	        {//以牆壁為target
				
				
				//幫自動工作方法修正生成點
				if(autoWork&&p<5&&p>=0){
				// autoWork aims at the beam body, child 0 of beamObj[p].
				hit.point=beamObj[p].transform.GetChild(0).transform.position;}
				if(autoSetBeam)
				{
				// For beams autoSetBeam aims at beamTarget[p]; for the roof piece it steers in
				// local space toward its target and tries the drop every step.
				if(!roofPartyAtHand&&!roofPartyAtTarget)
				{ hit.point=beamTarget[p].transform.position;}
				else  if(roofPartyTarget.gameObject.activeSelf)
				{
					hit.point=roofPartyTarget.position;
					
				// Clamped in world space first, then converted to local and clamped again; for
				// example, world (-50, 20, 5) becomes (-40, 13, 0) before the conversion.
				correctHitPointLocal=craneTargetParent.InverseTransformPoint( new Vector3(Mathf.Clamp(hit.point.x,-40,-7),Mathf.Clamp( hit.point.y,3f,13),Mathf.Clamp(hit.point.z,-12,0)));
							
							
							correctHitPoint=new Vector3(correctHitPointLocal.x,Mathf.Clamp(correctHitPointLocal.y,-7.5f,-0.5f),Mathf.Clamp(correctHitPointLocal.z,1,12));
							
				
				
			iTween.MoveUpdate(craneTarget,iTween.Hash("position",correctHitPoint,"time",craneSpeed,"islocal",true ));
				SetRoofParty();
				}

				}
				
				
				// Cast upward from 10 units below the target onto the crane layer, so the slider
				// lands on the arm right above the target.
				ray2=new Ray(new Vector3(craneTarget.transform.position.x,craneTarget.transform.position.y-10,craneTarget.transform.position.z),Vector3.up*10);
				
				
				if(Physics.Raycast(ray2,out hit2,Mathf.Infinity,layer_crane.value))
		  	   {
					
					
						// The arm turns toward the slider's old position before the slider moves
						// to the new hit.
						mainRoot.transform.LookAt(new Vector3(craneSlider.transform.position.x,mainRoot.transform.position.y,craneSlider.transform.position.z));
					craneSlider.transform.position=hit2.point;
					craneTarget.transform.rotation =mainRoot.transform.rotation;//啟用刀子方向一致
					
						//幫自動工作方法修正生成點
					if(autoWork)
					{
						// Re-aim after the slider moves; in autoWork with p at 5 or more,
						// GetRoofParty is asked instead.
						if(p<5&p>=0){
						hit.point=beamObj[p].transform.GetChild(0).transform.position;}
						else
						{
							GetRoofParty();
						}
						 
						}
						if(autoSetBeam)
						{
							if(!roofPartyAtHand&&!roofPartyAtTarget){
						// Beam target raised by 0.3.
						hit.point=new Vector3(beamTarget[p].transform.position.x,beamTarget[p].transform.position.y+0.3f,beamTarget[p].transform.position.z);}
					}
				}
				if(autoWork||autoSetBeam)
				{
					
							// Automatic moves use a world-space box, x -26..-10, y 3..10, z
							// -15..-1, and are skipped while the roof piece is held, which the
							// branch above steers.
							if(!roofPartyAtHand)
							{
								if(p>=5)
								{
								hit.point=roofParty.position;
								}
								
							correctHitPoint=new Vector3(Mathf.Clamp(hit.point.x,-26,-10),Mathf.Clamp( hit.point.y,3f,10),Mathf.Clamp(hit.point.z,-15,-1));	
							iTween.MoveUpdate(craneTarget,correctHitPoint,craneSpeed);}
					
				}
				else if(controlArea)
				{
					
					
							
							
							
							// Manual steering uses the same two-step clamping as the roof piece
							// path.
							correctHitPointLocal=craneTargetParent.InverseTransformPoint( new Vector3(Mathf.Clamp(hit.point.x,-40,-7),Mathf.Clamp( hit.point.y,3f,13),Mathf.Clamp(hit.point.z,-12,0)));
							
							
							correctHitPoint=new Vector3(correctHitPointLocal.x,Mathf.Clamp(correctHitPointLocal.y,-7.5f,-0.5f),Mathf.Clamp(correctHitPointLocal.z,1,12));
							
				
				
			iTween.MoveUpdate(craneTarget,iTween.Hash("position",correctHitPoint,"time",craneSpeed,"islocal",true ));
				}
				

			}
		}
	}
	
	
		void GetBeam()
	{
		if(Input.GetKey(KeyCode.Mouse0)||autoWork)
		{
				if(p<=4)
				{
				// Fetch only when the hook is within 6 units of the pickup point and the beam is
				// not yet placed.
				if(GetDistace(hook.transform.position,getBeamPosition .position)<6&&beamObj[p].transform.GetChild(0).gameObject.tag!="BeamOnWall")
				{
				p=beamNumber;
				
				if(!beamOnHook&&beamObj[p].transform.GetChild(0).gameObject.tag!="BeamOnWall")
				{beamObj[p].transform.GetChild(0).gameObject.collider.enabled=true;
				beamObj[p].animation.Play("up");
				beamOnHook=true;
				
				//自動連結垂直
				
				
				iTween.RotateTo(hookRotation,iTween.Hash("rotation",beamObj[p].transform.GetChild(0).transform.rotation,
					                                     "speed" , 5,"easetype",iTween.EaseType.linear));
					
					
					// Manual steering stays blocked, and the arm wall stays off until
					// ResetCollider runs 0.3 s after LinkJoint.
					movingToGetBeam=true;
					
					craneArmWall.enabled=false;
					// Linear move at speed 5; MoveToGetBeam turns the arm on each update and
					// LinkJoint hooks the beam on arrival.
					iTween.MoveTo(craneTarget,iTween.Hash("position",beamObj[p].transform.GetChild(0).transform.position,
					                "speed",5,
					                "easetype",iTween.EaseType.linear,
									"onupdate","MoveToGetBeam",
							"onupdatetarget", this.gameObject,
									"oncomplete","LinkJoint",
							"oncompletetarget", this.gameObject));				
				}
				}
				
			}
			else if(GetDistace(hook.transform.position,roofParty.position )<6&&roofParty.tag!="BeamOnWall")
			{
				// Roof piece phase: same fetch, ending in RoofPartyConnectJoint.
				movingToGetBeam=true;
				iTween.MoveTo(craneTarget,iTween.Hash("position",roofParty.transform.position,
                "speed",5,
                "easetype",iTween.EaseType.linear,
				"onupdate","MoveToGetBeam",
						"onupdatetarget", this.gameObject,
				"oncomplete","RoofPartyConnectJoint",
						"oncompletetarget", this.gameObject));
						
			}
		}
		
		if(Input.GetKey(KeyCode.Mouse0)||autoSetBeam||autoWork)
		{
			if(p<=4){
			
			// Each step eases the hook toward the target's rotation, so the beam arrives already
			// aligned.
			iTween.RotateUpdate(hookRotation.gameObject,
					beamTarget[p].transform.rotation.eulerAngles,1);	}					
		}
		
		
	}
	
	/// <summary>
	/// Hooks the roof piece; its tag is set here, which stops GetBeam from fetching it again and
	/// lets SetRoofParty act.
	/// </summary>
	void RoofPartyConnectJoint()
	{
		GetBeamAudio();	
		//鉤環上
		roofParty.collider.enabled=true;
		craneTarget.transform.position=roofParty.transform.position;
		roofPartyOnHook=true;
		roofParty.tag="BeamOnWall";
		 movingToGetBeam=false;
		roofParty.transform.rigidbody.mass=5;
		roofParty.transform.rigidbody.drag=drag;
		roofParty.transform.rigidbody.angularDrag=1;
		roofParty.transform.rigidbody.useGravity=true;
		
		hookJoint.connectedBody=roofParty.transform.rigidbody;  
		
		roofPartyAtHand=true;
		
	}
	
	void MoveToGetBeam()
	{
		mainRoot.transform.LookAt(new Vector3(craneTarget.transform.position.x,mainRoot.transform.position.y,craneTarget.transform.position.z));
		
		
	}
	
	
	/// <summary>
	/// Drops only when the target is shown, the piece is held and the hook is within 4 units;
	/// afterwards roofPartyAtHand is false, so repeat calls do nothing.
	/// </summary>
	void SetRoofParty()
	{
		if(roofPartyTarget.gameObject.activeSelf&&roofParty.tag=="BeamOnWall")
		{ 
				if(GetDistace(hook.transform.position,roofPartyTarget.position)<4&&roofPartyAtHand)
				{
				beamAudios.clip=clipDropRoofParty;
				beamAudios.Play();
					
					roofParty.collider.enabled=false;
					roofParty.rigidbody.isKinematic=true;
					hookJoint.connectedBody=tempObj;
					
					
					// Child 0 carries the piece's visible pose and is snapped to the target.
					roofParty.GetChild(0).position=roofPartyTarget.position;
					roofParty.GetChild(0).rotation=roofPartyTarget.rotation;
					
					
					
					roofPartyAtTarget=true;
					roofPartyAtHand=false;
					autoSetBeam=false;
					autoWork=false;
				}
		}
		
	}
	
	void SetBeam()
	{
		if(Input.GetKeyUp(KeyCode.Mouse0)||autoSetBeam)
		{
			if(beamOnHook)
			{
				if(beamObj[p].transform.GetChild(0).gameObject.tag!="BeamOnWall")
			{
				// Automatic placement: Guide has moved hookGuide onto beamTarget[p], so this
				// measures how close the beam is to its slot.
				if(GetDistace(beamObj[p].transform.GetChild(0).transform.position,hookGuide.transform.position)<beamTargetDistance&&autoSetBeam)
				{
					
					autoSetBeam=false;
					autoWork=false;
					
					// IsInvoking keeps the delayed placement from being scheduled twice.
					if(!IsInvoking("WaitAndSetBeam"))
					{Invoke("WaitAndSetBeam",1);}
				}
			}
		
			}
		}
			
			
				//自動放下
		if(Input.GetKey(KeyCode.Mouse0))
		{
			if(beamOnHook&&beamObj[p].transform.GetChild(0).gameObject.tag!="BeamOnWall")
			{
				if(GetDistace(beamObj[p].transform.GetChild(0).transform.position,hookGuide.transform.position)<2&&!autoSetBeam)
				{

			// The count runs 1 to 6 and placement fires at 6, resetting it to 0.
			if(SetBeamtimecount<20)
			{SetBeamtimecount++;}
			if(SetBeamtimecount>5)
			{SetBeamtimecount=0;
			MoveToSetBeam();
			}
				}
		}}
		
		
	}
	
	/// <summary>
	/// Freezes the beam, returns the joint to the placeholder, snaps the beam to its target pose,
	/// parents it to the house, clears all modes, then moves the guide on and advances p.
	/// </summary>
	void MoveToSetBeam()
	{
				//自動放下
				beamAudios.clip=clipDropBeam;
				beamAudios.Play();
				SendMessageTrueToUI_hand();
					//碰到釘在牆壁上
				
				beamObj[p].gameObject.transform.GetChild(0).rigidbody.useGravity=false;
				beamObj[p].gameObject.transform.GetChild(0).rigidbody.isKinematic=true;
						hookJoint.connectedBody=tempObj;
				
					
				beamObj[p].gameObject.transform.GetChild(0).gameObject.transform.rotation=beamTarget[p].transform.rotation;
				beamObj[p].gameObject.transform.GetChild(0).gameObject.transform.position=beamTarget[p].transform.position;
				
				beamObj[p].gameObject.transform.GetChild(0).gameObject.tag="BeamOnWall";
				beamObj[p].transform.parent=house.transform;
				beamObj[p].animation.Play("down");
				
	
								//開大牆面
				bigWall.gameObject.SetActive(true);
				wall.gameObject.SetActive(true);
				
				
				
				//關閉全部
		
				autoWork=false;
				autoSetBeam=false;
				tempAutoSetBeam=false;
				tempAutoWork=false;
				
								//關閉鉤子放下放物判定
				beamOnHook=false;
				
				// Beam 4 is the last, so only earlier beams hand the guide to the next beam; after
				// beam 4 the guide is hidden.
				if(p<4)
				{
				
					hookGuide.transform.parent=beamObj[p+1].transform.GetChild(0).transform;
					
					hookGuide.transform.position=beamObj[p+1].transform.GetChild(0).position;
					
				}
				
				hookRotation.transform.localEulerAngles=new Vector3(0,0,0);
				
				
				if(p==4)
				{hookGuide.transform.GetChild(0).renderer.enabled=false;}
				
				p++;
				beamNumber++;
				
	}//MoveToSetBeam
	
	/// <summary>
	/// Straight-line distance; for example (0,0,0) and (3,4,0) give 5. Also used on screen
	/// positions in TapToAutoWork.
	/// </summary>
	float GetDistace(Vector3 A,Vector3 B)
	{
		float distance=0;
		distance=Mathf.Sqrt(  Mathf.Pow((B.x-A.x),2)+Mathf.Pow((B.y-A.y),2) +Mathf.Pow((B.z-A.z),2)   )      ;
		
	
		return distance;
	}
	
	void SetConfigurableJointData(Rigidbody ConnectedObj)
	{
		hookJoint.connectedBody=ConnectedObj;
		
		// Locked linear axes keep the load at a fixed offset from the hook; it swings about X and
		// Z but cannot twist about Y.
		hookJoint.xMotion=ConfigurableJointMotion.Locked;
		hookJoint.yMotion=ConfigurableJointMotion.Locked;//無法往下拉
		hookJoint.zMotion=ConfigurableJointMotion.Locked;
	
		
		hookJoint.angularXMotion=ConfigurableJointMotion.Free;
		hookJoint.angularYMotion=ConfigurableJointMotion.Locked;
		hookJoint.angularZMotion=ConfigurableJointMotion.Free;
	}
	
	
	
	/// <summary>
	/// iTween calls this when the target reaches the beam; with mass, drag and gravity the beam
	/// swings from the joint.
	/// </summary>
	void LinkJoint()
	{
		GetBeamAudio();
		
		movingToGetBeam=false;
		Invoke("SendMessageFalseToUI_hand",0.3f);
		//鉤環上
		
		beamObj[p].gameObject.transform.GetChild(0).rigidbody.mass=5;
		beamObj[p].gameObject.transform.GetChild(0).rigidbody.drag=drag;
		beamObj[p].gameObject.transform.GetChild(0).rigidbody.angularDrag=1;
		beamObj[p].gameObject.transform.GetChild(0).rigidbody.useGravity=true;
		
		hookJoint.connectedBody=beamObj[p].gameObject.transform.GetChild(0).transform.rigidbody;  
		
		Invoke("ResetCollider",0.3f);
		
		
		
	}//LinkJoint()
	
	void ResetCollider()
	{
		craneArmWall.enabled=true;
	}
	
	/// <summary>
	/// The marker is shown in state 3 while beams remain and always faces the camera; while a beam
	/// is carried it sits on beamTarget[p], where SetBeam measures distance.
	/// </summary>
	void Guide()
	{
	//顯示設定,attention正在吊橫
		if(CameraOverView.cameraState==3&&p<=4)
		{hookGuide.transform.GetChild(0).renderer.enabled=true;}
		
		if(CameraOverView.cameraState!=3)
		{hookGuide.transform.GetChild(0).renderer.enabled=false;}
		
		
		hookGuide.transform.LookAt(Camera.main.transform);//正面面對
		
		if(Input.GetKey(KeyCode.Mouse0)||autoWork)
		{
			if(p<=4)
			{ 
				if(beamOnHook)
				{
				hookGuide.transform.parent=beamTarget[p].transform;
				hookGuide.transform.position=beamTarget[p].transform.position;
				}//吊著橫後出現guide
			}
		}
		

		if(Input.GetKeyUp(KeyCode.Mouse0)||autoWork)
		{
			if(p>4)
			{
				hookGuide.transform.GetChild(0).renderer.enabled=false;
			}
		}
	}//垂直線
	
	/// <summary>
	/// A press on the tap layer stops autoWork; a release close to the press on a crane or roof
	/// truck collider starts a mode.
	/// </summary>
	void TapToAutoWork()
	{
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			keyDownPosition=Input.mousePosition;
			
			ray3=Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray3,out hit3,Mathf.Infinity,layer_tap.value))
		{
			//停止自動工作
			autoWork=false;
		}
		}
			
		if(Input.GetKeyUp(KeyCode.Mouse0)&&GetDistace( keyDownPosition, Input.mousePosition)<12)	
		{
		ray3=Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray3,out hit3,Mathf.Infinity,layer_tap.value))
		{
			if(hit3.collider.name =="RoofTruck"||hit3.collider.name =="F02_Crane:CraneArm"||hit3.collider.name =="F02_Crane:Crane"||hit3.collider.name =="HookUpDown")
			{
			if(GetDistace(keyDownPosition,Input.mousePosition)<30)
			{
				// Without the roof piece, an empty hook starts fetching and a loaded hook starts
				// setting; with the piece held, setting starts and a drop is tried at once.
				if(!tempAutoSetBeam&&!tempAutoWork)
				{
					//放
					if(!roofPartyAtHand&&!roofPartyAtTarget)
					{
					if(!beamOnHook)
					{
				
						autoWork=true;
						autoSetBeam=false;
					}
					else 
					{
				
						autoSetBeam=true;
						autoWork=false;
					}
					}
					//倒
					if( roofPartyAtHand&&!roofPartyAtTarget)
					{
						autoSetBeam=true;
						SetRoofParty();
					}
					else if(!roofPartyAtHand&&roofPartyTarget==null&&beamNumber>4)
					{
						GetRoofParty();
					}
				}
			}
			}
		}
		}
		
		if(autoWork||autoSetBeam)
		{
			beamTargetDistance=0.5f;
		}
		else
		{
			beamTargetDistance=1.3f;
		}
		}
	
	void AutoSetBeam()
	{
		autoWork=false;
		autoSetBeam=true;
	}
	
	/// <summary>
	/// Same placement as MoveToSetBeam, but it checks beamOnHook because it runs a second after
	/// being scheduled.
	/// </summary>
	void WaitAndSetBeam()
	{
		if(beamOnHook)
		{
				//自動放下
				beamAudios.clip=clipDropBeam;
				beamAudios.Play();
				SendMessageTrueToUI_hand();
					//碰到釘在牆壁上
				
				beamObj[p].gameObject.transform.GetChild(0).rigidbody.useGravity=false;
				beamObj[p].gameObject.transform.GetChild(0).rigidbody.isKinematic=true;
						hookJoint.connectedBody=tempObj;
				
					
				beamObj[p].gameObject.transform.GetChild(0).gameObject.transform.rotation=beamTarget[p].transform.rotation;
				beamObj[p].gameObject.transform.GetChild(0).gameObject.transform.position=beamTarget[p].transform.position;
				
				beamObj[p].gameObject.transform.GetChild(0).gameObject.tag="BeamOnWall";
				beamObj[p].transform.parent=house.transform;
				beamObj[p].animation.Play("down");
				
	
								//開大牆面
				bigWall.gameObject.SetActive(true);
				wall.gameObject.SetActive(true);
				
				
				
				//關閉全部
		
				autoWork=false;
				autoSetBeam=false;
				tempAutoSetBeam=false;
				tempAutoWork=false;
				
								//關閉鉤子放下放物判定
				beamOnHook=false;
				
				if(p<4)
				{
				
					hookGuide.transform.parent=beamObj[p+1].transform.GetChild(0).transform;
					
					hookGuide.transform.position=beamObj[p+1].transform.GetChild(0).position;
					
				}
				
				hookRotation.transform.localEulerAngles=new Vector3(0,0,0);
				
				
				if(p==4)
				{hookGuide.transform.GetChild(0).renderer.enabled=false;}
				
				p++;
				beamNumber++;
				
		}
	}
	
	void LateUpdate()
	{
		// Publishes progress after all moves, and the big wall's collider is on only in state 3.
		if(CameraOverView.cameraState==3)
		{
			beamNumberOut=p;
			GetHookState();
			BeamCurrentState();
			
			bigWall.enabled=true;
			
			}
		else
		{
			bigWall.enabled=false;
		}
	}
	
	/// <summary>
	/// craneSpeed is the iTween time for MoveUpdate, so 2.5 makes automatic moves settle faster
	/// than a larger drag value would.
	/// </summary>
	void SetCraneAutoWorkSpeed()
	{
		if(autoWork||autoSetBeam)
		{
			craneSpeed=2.5f;
		}
		else
		{
			craneSpeed=dragSpeed;
		}
	}
	
	void BeamCurrentState()
	{
		
		for(int i =1;i<=5;i++)
		{
		// Unity's Vector3 equality is approximate; placement snaps the beam exactly onto its
		// target, so a placed beam reads as true.
		if(beamObj[i-1].transform.GetChild(0).position==beamTarget[i-1].transform.position)
		{beamOnTarget[i]=true;}
		else
		{beamOnTarget[i]=false;}
		}
		
		}
	
	
	
	void GetRoofParty()
	{
		// Only after all five beams are placed.
		if(beamNumber>=5)
		{
		roofPartyKey=true;
		
		correctHitPoint=roofParty.position;
		}
	}
	
	void SendMessageTrueToUI_hand()
	{
		GameObject.Find("H_UI").SendMessage("SetRoofStateTrue");
	}
	
	void SendMessageFalseToUI_hand()
	{
		GameObject.Find("H_UI").SendMessage("SetRoofStateFalse");
	}
	
	void GetHookState()
	{
		
		F_Roof_CraneAudios.hookState=movingToGetBeam;
	}
	
	void GetBeamAudio()
	{		beamAudios.clip=getBeamClip;
			beamAudios.Play();
		
	}
	
}
