/*
 * Drives a crane that unloads six assets from a truck into eight ground slots. Update turns
 * pointer input into drags of a target transform, and AutoSetArm aims and telescopes the arm
 * toward that target each frame. Tap or hold-still gestures start iTween chains whose oncomplete
 * callbacks run a fetch (target move, claw down, grab, claw up) or a drop (slot choice, target
 * move, claw down, release, claw up) in order. Progress lives in autoWorking, assetsId, inTruckPos
 * and the static onGroundPos and SetOnGroundCount, and every second drop switches the active wall
 * collider and awards a star. LeanTween paths drive the truck in and out, and Reset restores all
 * state before each arrival.
 */
using UnityEngine;

public class P_UnloadControl : MonoBehaviour {
	
	public Animator littleBuilderAn;
	public Transform unloadTruck;
	public Transform mainJoint;
	private Ray ray;
	private RaycastHit hit;
	public LayerMask layerWall;
	public LayerMask layerTruck;
	public Transform arm03;
	public Transform arm03POS;
	public Transform mainArmLook1;
	public Transform mainArmLook2;
	public Transform arm02;
	public Transform arm02LookVector;
	private Vector3 controlPoint;
	public Transform startPos;
	public Transform claw;
	public Transform target;
	public Transform arm04;
	public Transform armEnd;
	public Transform clawLeft;
	public Transform clawRight;
	private float touchTimeCount;
	public Transform[] assets;
	public Transform assetsPos;
	private Vector3 lateTouchPOS;
	private int assetsId;
	public Transform wall1;
	public Transform wall2;
	public Transform wall3;
	public Transform[] legAn;
	private float d1;
	private float d2;
	public Transform[] assetsPosOnGround;
	private bool emptyBalletA;
	private bool emptyBalletB;
	public Transform[] assetsPosOnTruck;
	public Transform[] targetPosOnGround;
	public int onGroundPosState;
	private int tapCount;
	/// <summary>
	/// Cycle state: 0 idle with an empty claw, 1 fetching from the truck, 2 holding an asset, 3
	/// dropping it to the ground; SetAssetsOnGround returns it to 0.
	/// </summary>
	private int autoWorking;
	public LayerMask layerClaw;
	public LayerMask layerIgnoreRay;
	private bool canDragUnload;
	/// <summary>
	/// Static flags are shared by every instance of this class, so Reset and Awake set them back
	/// explicitly.
	/// </summary>
	public static bool assetsOnTarget = false;
	public static bool inUnloadArea= false;
	public static bool inTruckArea = true;
	/// <summary>
	/// Number of assets placed on the ground; 2, 4 and 6 are the milestones handled in
	/// SetAssetsOnGround.
	/// </summary>
	public static int SetOnGroundCount = 0;
	/// <summary>
	/// Eight ground slots, where true means free; slot selection clears an entry and Reset marks
	/// them all free again.
	/// </summary>
	public static bool[] onGroundPos = new bool[]{true,true,true,true,true,true,true,true};
	public Collider truckHeadCollider;
	private bool finishUnloadFromTruck;
	private bool emptyBalletAOnTarget;
	private bool emptyBalletBOnTarget;
	/// <summary>
	/// Preferred ground slot, used by TapToAutoSetAssets when that slot is still free.
	/// </summary>
	public static int dropIndex = 0;
	public static bool showHighLight = false;
	private int setBalletIndex;
	private int balletCount;
	public LeanTweenPath pathgo;
	public LeanTweenPath pathback1;
	public LeanTweenPath pathback2;
	public GameObject truckchild;
	public GameObject moveobj;
	private int minIndexInTruck;
	private bool keyUptoSetAssets;
	public Collider[] tapCollider;
	private Vector3 hitTargetPosKeyDown;
	private Vector3 hitTargetPosKeyUp;
	private bool tapCageKey;
	public Transform clawRotation;
	private bool canControlUnload = true;
	public float delaytime = 0.5f;
	public LayerMask layerTapTruck;
	private Vector3 KeyDownV3;
	/// <summary>
	/// One flag per truck asset, set once that asset has been picked, so TapFunction and TapTruck
	/// take the lowest unpicked index.
	/// </summary>
	private bool[] inTruckPos = new bool[6];
	/// <summary>
	/// getTruckPosKey and setGroundPosKey are one-shot guards: the slot loops keep iterating, but
	/// only the first free slot is claimed while the key is true.
	/// </summary>
	private bool getTruckPosKey = true;
	private bool setGroundPosKey = true;
	private int controlMode = 1;
	/// <summary>
	/// Blocks pointer input while the truck drives; Back2 sets it, Over clears it, and the sixth
	/// drop sets it again.
	/// </summary>
	public static bool truckIsMovingBack = true;
	/// <summary>
	/// Restores every counter, slot flag and wall collider to the start of a round, and is called
	/// from Back2 before each truck arrival. Unity also invokes a method with this name in the
	/// editor when the component is reset.
	/// </summary>
	private void Reset()
	{
		gameObject.SendMessage("HydraulicMuteFalse");
		for (int i = 0; i < tapCollider.Length; i++)
		{
			tapCollider[i].enabled = true;
		}
		UI_Star.starCountUnload = 0;
		GameObject.Find("StarRoot").SendMessage("UpdateStar");
		touchTimeCount = 0f;
		assetsOnTarget = false;
		inUnloadArea = false;
		inTruckArea = true;
		canControlUnload = true;
		assetsId = 0;
		SetOnGroundCount = 0;
		for (int i = 0; i < inTruckPos.Length; i++)
		{
			inTruckPos[i] = false;
		}
		for (int i = 0; i < onGroundPos.Length; i++)
		{
			onGroundPos[i] = true;
		}
		emptyBalletA = false;
		emptyBalletB = false;
		onGroundPosState = 0;
		tapCount = 0;
		autoWorking = 0;
		getTruckPosKey = true;
		setGroundPosKey = true;
		canDragUnload = false;
		finishUnloadFromTruck = false;
		emptyBalletAOnTarget = false;
		emptyBalletBOnTarget = false;
		setBalletIndex = 0;
		balletCount = 0;
		controlMode = 1;
		minDistanceInTruck = 100f;
		minIndexInTruck = 0;
		wallState = 1;
		TargetLimit = true;
		// Only wall1 takes drags in the first round; SetAssetsOnGround switches to wall2 and then
		// wall3 as drops accumulate.
		wall1.collider.enabled = true;
		wall2.collider.enabled = false;
		wall3.collider.enabled = false;
	}
	/// <summary>
	/// Aims the arm at startPos before the target has moved, and opens the claw, which also raises
	/// it through MoveUpClaw. It then starts the reverse-in sequence through Back2.
	/// </summary>
	private void Awake()
	{
		littleBuilderAn.Play("GetOff");
		P_UnloadControl.assetsOnTarget = false;
		P_UnloadControl.inUnloadArea = false;
		wall1.collider.enabled = true;
		wall2.collider.enabled = false;
		wall3.collider.enabled = false;
		base.Invoke("SetClawRotation", 0.4f);
		ClawOpen();
		controlPoint = startPos.position;
		mainJoint.LookAt(new Vector3(controlPoint.x, mainJoint.position.y, controlPoint.z));
		arm03.LookAt(controlPoint);
		Back2();
	}
	private void SetClawRotation()
	{
	}
	private void CheckOnTargetPos()
	{
	}
	/// <summary>
	/// A mouse-down first records the truck press position; the block gated by canControlUnload
	/// then handles a claw press, a drag on the wall and the release.
	/// </summary>
	private void Update()
	{
		// The claw copies clawRotation every frame, so the claw tweens change only its position.
		claw.rotation = clawRotation.rotation;
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Remembers where a press landed on the truck, so the release can tell a tap (release
			// within 1 unit of it) from a drag.
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerTruck.value) )
			{
				if(hit.collider.tag == "UnloadTap" && CameraOverView.cameraState == 7 &&!truckIsMovingBack)
				{
					KeyDownV3 = hit.point ;
				}
			}
		}
		if (canControlUnload)
		{

			// The arm pose follows target only while control is enabled; during RopeDownToGround
			// control is off and the arm holds its pose.
			AutoSetArm();
			if (Input.GetKeyDown(KeyCode.Mouse0) && !truckIsMovingBack)
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerClaw.value) && hit.collider.name == "ClawRoot")
				{
					TapColliderEnable(false);
					// Layer 2 is Unity's built-in Ignore Raycast layer, so the pressed claw root
					// no longer blocks the wall raycast while dragging.
					hit.collider.gameObject.layer = 2;
					canDragUnload = true;
					hitTargetPosKeyDown = hit.point;
				}
			}

			if (Input.GetKey(KeyCode.Mouse0) && !truckIsMovingBack)
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// This raycast uses all layers; only a hit on UnLoadWall01 while a claw drag is
				// active moves the target.
				if (Physics.Raycast(ray, out hit) && hit.collider.name == "UnLoadWall01" && canDragUnload)
				{

					if (Application.isEditor)
					{
						// iTween.MoveUpdate eases target toward the pointer each frame, using a
						// time value of 3.2 in the editor and 2.4 in builds.
						iTween.MoveUpdate(target.gameObject, hit.point, 3.2f);
					}
					else if (!Application.isEditor)
					{
						iTween.MoveUpdate(target.gameObject, hit.point, 2.4f);

					}
					// lateTouchPOS is the wall hit from the previous LateUpdate, so a pointer that
					// moved less than 0.01 since then counts as still. Holding still for delaytime
					// (0.5 by default) fires AutoAction as if the pointer were released, and any
					// movement cancels the pending call.
					if (Vector3.Distance(lateTouchPOS, hit.point) < 0.01f)
					{
						if (canDragUnload && !IsInvoking("AutoAction"))
						{
							base.Invoke("AutoAction", this.delaytime);
						}
					}
					else
					{
						base.CancelInvoke("AutoAction");
					}
				}
			}
			if (Input.GetKeyUp(KeyCode.Mouse0) && CameraOverView.cameraState == 7)
			{

				// Release handling only runs with the camera zoomed in (local z below 30).
				if (Camera.main.transform.localPosition.z < 30f && !truckIsMovingBack)
				{
					// i records which branch handled the release: 3 truck tap, 1 claw tap, 2 drag
					// release, 0 none, so at most one action runs.
					int i = 0;
					// Puts the claw on layer 21 before the claw-layer raycast below; the press
					// step had moved the hit ClawRoot to layer 2.
					claw.gameObject.layer = 21;
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerTruck.value))
					{
						// Example: a press at (2,0,5) and a release at (2.5,0,5) are 0.5 apart, so
						// this counts as a truck tap. KeyDownV3 keeps its last value if the press
						// missed an UnloadTap collider.
						if (Vector3.Distance(KeyDownV3 , hit.point) < 1f){

							i = 3;
							TapTruck();
						}
							
					}
					if (i == 0 && Physics.Raycast(ray, out hit, float.PositiveInfinity, layerClaw.value) && hit.collider.name == "ClawRoot")
					{

						hitTargetPosKeyUp = hit.point;
						TapFunction();
						i = 1;
					}
					// A drag that ended elsewhere triggers the same auto action as holding still,
					// and keyUptoSetAssets makes TapToAutoSetAssets take its release branch.
					if (canDragUnload && (i == 0))
					{
						KeyUpAction();
						keyUptoSetAssets = true;
						i = 2;
					}
					canDragUnload = false;
					base.CancelInvoke("AutoAction");
					// Tap colliders come back on after every release, even when the press never
					// disabled them.
					TapColliderEnable(true);
				}
			}
		}
	}
	/// <summary>
	/// Active wall round: 1 for assets 0 and 1, 2 for assets 2 and 3, 3 for assets 4 and 5.
	/// </summary>
	public int wallState = 1;
	private float minDistanceInTruck = 100f;
	/// <summary>
	/// Invoked after the pointer holds still during a drag; it acts like a release, but only in
	/// camera state 7.
	/// </summary>
	private void AutoAction()
	{
		touchTimeCount = 0f;
		if (CameraOverView.cameraState == 7)
		{
			KeyUpAction();
		}
	}
	/// <summary>
	/// Runs after Update, so lateTouchPOS holds this frame's wall hit and Update compares against
	/// it on the next frame.
	/// </summary>
	private void LateUpdate()
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit) && hit.collider.name == "UnLoadWall01")
		{
			lateTouchPOS = hit.point;
		}
		SetClawState();
	}
	/// <summary>
	/// Final step of a fetch: closes the claw, whose tween chain raises it and reaches
	/// SetUnloadIdle2. It also parents the asset to assetsPos so the asset follows that transform.
	/// </summary>
	private void SetAssetsPosition()
	{
		P_UnloadControl.assetsOnTarget = true;
		ClawClose();
		assets[assetsId].parent = assetsPos;
		inTruckPos[assetsId] = true;
		assets[assetsId].position = assetsPos.position;
		canControlUnload = true;
		// Zeroes the claw's local x and y and keeps its local z.
		claw.localPosition = new Vector3(0f, 0f, claw.localPosition.z);
	}
	/// <summary>
	/// Raises the claw to local z 1 and then calls SetUnloadIdle2; ClawOpen and ClawClose both end
	/// here.
	/// </summary>
	private void MoveUpClaw()
	{
		canDragUnload = false;
		iTween.MoveTo(claw.gameObject, iTween.Hash(new object[]{"z",1f,"islocal",true,"speed",6,"oncomplete","SetUnloadIdle2","oncompletetarget",base.gameObject,"easetype",iTween.EaseType.linear}));
	}
	private void MoveDownClawToTruck()
	{
		base.gameObject.SendMessage("PlayCageGrapAudio");
		canDragUnload = false;
		// Lowers the claw by exactly the gap between assetsPos and the asset. Example: with the
		// claw at y 5, assetsPos at 4.6 and the asset at 2, the claw goes to 2.4, so assetsPos
		// meets the asset.
		iTween.MoveTo(claw.gameObject, iTween.Hash(new object[]{"y",assets[assetsId].position.y + (claw.position.y - assetsPos.position.y),"islocal",false,"speed",6,"oncomplete","SetAssetsPosition","oncompletetarget",base.gameObject,"easetype",iTween.EaseType.linear}));
	}
	private void MoveArmToAssetPOS()
	{
		d1 = Vector2.Distance(new Vector2(this.mainJoint.position.x, this.mainJoint.position.z), new Vector2(this.assets[this.assetsId].position.x, this.assets[this.assetsId].position.z));
		d2 = Vector2.Distance(new Vector2(this.mainJoint.position.x, this.mainJoint.position.z), new Vector2(this.assetsPos.position.x, this.assetsPos.position.z));
		if (d1 - d2 > 0.5f)
		{
		}
		else if (d1 - d2 < -0.5f)
		{
		}
	}
	private void MovingArm()
	{
		if (Vector2.Distance(new Vector2(this.target.position.x, this.target.position.z), new Vector2(this.assets[this.assetsId].position.x, this.assets[this.assetsId].position.z)) < 0.2f)
		{
		}
	}
	/// <summary>
	/// Spreads the fingers to plus or minus 0.005 local x over 0.5 s; only the left finger's
	/// completion continues the chain.
	/// </summary>
	private void ClawOpen()
	{
		iTween.MoveTo(clawRight.gameObject, iTween.Hash(new object[]{"x",-0.005f,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.linear}));
		iTween.MoveTo(clawLeft.gameObject, iTween.Hash(new object[]{"x",0.005f,"islocal",true,"time",0.5f,"oncomplete","MoveUpClaw","oncompletetarget",base.gameObject,"easetype",iTween.EaseType.linear}));
	}
	/// <summary>
	/// Closes both fingers to local x 0; the left finger's completion also raises the claw through
	/// MoveUpClaw.
	/// </summary>
	private void ClawClose()
	{
		iTween.MoveTo(this.clawRight.gameObject, iTween.Hash(new object[]{"x",0,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.linear}));
		iTween.MoveTo(this.clawLeft.gameObject, iTween.Hash(new object[]{"x",0,"islocal",true,"time",0.5f,"oncomplete","MoveUpClaw","oncompletetarget",base.gameObject,"easetype",iTween.EaseType.linear}));
	}
	/// <summary>
	/// Mirrors showHighLight into the two area flags, which this method always sets to opposite
	/// values.
	/// </summary>
	private void SetClawState()
	{
		if (showHighLight)
		{
			inTruckArea = false;
			inUnloadArea = true;
		}
		else
		{
			inTruckArea = true;
			inUnloadArea = false;
		}
	}
	/// <summary>
	/// When true, AutoSetArm clamps the target height; it is cleared after the sixth drop and
	/// restored in Over.
	/// </summary>
	private bool TargetLimit = true;
	private void AutoSetArm()
	{

		// Points arm02 at the midpoint of the two look markers, raised by 1.5 times mainArmLook2's
		// height above arm02, with arm02LookVector's position passed as the up hint.
		this.arm02.LookAt((this.mainArmLook1.position + this.mainArmLook2.position) / 2f + new Vector3(0f, (this.mainArmLook2.position.y - this.arm02.position.y) * 1.5f, 0f), this.arm02LookVector.position);
		this.arm03.position = this.arm03POS.position;
		if(TargetLimit)
		{
			// The target height floor is 3.25 until four drops are done and 4.2 after that, with a
			// ceiling of 6.5. Example: a target at y 3.5 is lifted to 4.2 once SetOnGroundCount
			// reaches 4.
			if(SetOnGroundCount <4)
			{
				target.position = new Vector3 (target.position.x, Mathf.Clamp (target.position.y, 3.25f,6.5f), target.position.z);
			}
			else
			{
				target.position = new Vector3 (target.position.x, Mathf.Clamp (target.position.y, 4.2f,6.5f), target.position.z);
			}
		}
		controlPoint = target.position;
		// mainJoint turns only around its vertical axis, because the look point uses mainJoint's
		// own height.
		mainJoint.LookAt(new Vector3(controlPoint.x, mainJoint.position.y, controlPoint.z));
		arm03.LookAt(controlPoint);
		// Compares the reference reach (arm03 to mainArmLook2) with the needed reach (arm03 to
		// target). Example: 2.0 against 1.8 gives 0.2, which is above 0.13, so the arm retracts
		// toward its minimum extension; a result below -0.13 extends it toward the maximum.
		if (Vector3.Distance(arm03.position, mainArmLook2.position) - Vector3.Distance(arm03.position, controlPoint) > 0.13f)
		{
			// Clamping first keeps arm04 within 0.014 to 0.056 and armEnd within 0.005 to 0.046
			// before the tweens move them.
			this.arm04.transform.localPosition = new Vector3(this.arm04.localPosition.x, this.arm04.localPosition.y, Mathf.Clamp(this.arm04.localPosition.z, 0.014f, 0.056f));
			this.armEnd.transform.localPosition = new Vector3(this.armEnd.localPosition.x, this.armEnd.localPosition.y, Mathf.Clamp(this.armEnd.localPosition.z, 0.005f, 0.046f));
			iTween.MoveUpdate(this.arm04.gameObject, iTween.Hash(new object[]{"z",0.014f,"islocal",true,"time",3.2f,"easetype",iTween.EaseType.linear}));
			iTween.MoveUpdate(this.armEnd.gameObject, iTween.Hash(new object[]{"z",0.005f,"islocal",true,"time",3.2f,"easetype",iTween.EaseType.linear}));
		}
		else if (Vector3.Distance(arm03.position, mainArmLook2.position) - Vector3.Distance(arm03.position, controlPoint) < -0.13f)
		{
			this.arm04.transform.localPosition = new Vector3(this.arm04.localPosition.x, this.arm04.localPosition.y, Mathf.Clamp(this.arm04.localPosition.z, 0.014f, 0.056f));
			this.armEnd.transform.localPosition = new Vector3(this.armEnd.localPosition.x, this.armEnd.localPosition.y, Mathf.Clamp(this.armEnd.localPosition.z, 0.005f, 0.046f));
			iTween.MoveUpdate(this.arm04.gameObject, iTween.Hash(new object[]{"z",0.056f,"islocal",true,"time",3.2f,"easetype",iTween.EaseType.linear}));
			iTween.MoveUpdate(this.armEnd.gameObject, iTween.Hash(new object[]{"z",0.046f,"islocal",true,"time",3.2f,"easetype",iTween.EaseType.linear}));
		}
		else if (0.13f >= Vector3.Distance(arm03.position, mainArmLook2.position) - Vector3.Distance(arm03.position, controlPoint) && Vector3.Distance(arm03.position, mainArmLook2.position) - Vector3.Distance(arm03.position, controlPoint) >= -0.13f)
		{
			// Inside the plus or minus 0.13 dead band, both telescope tweens are stopped, so the
			// arm holds its length.
			iTween.Stop(armEnd.gameObject);
			iTween.Stop(arm04.gameObject);
		}
	}
	/// <summary>
	/// Fetch step 1: target travels to the truck slot of assetsId, then BindingAssets lowers the
	/// claw.
	/// </summary>
	private void TapToAutoGetAssets()
	{
		iTween.MoveTo(target.gameObject, iTween.Hash(new object[]{"position",assetsPosOnTruck[assetsId].position,"speed",2.4f,"easetype",iTween.EaseType.easeOutSine,"oncomplete","BindingAssets","oncompletetarget",base.gameObject}));
	}
	/// <summary>
	/// Picks a free ground slot into onGroundPosState and marks it taken, then moves target above
	/// that slot; RopeDownToGround follows.
	/// </summary>
	private void TapToAutoSetAssets()
	{
		if (Input.GetKey(KeyCode.Mouse0) && inUnloadArea)
		{
			// With the pointer held over the unload area, every occupied slot among all eight gets
			// its P_Unload_Claw.distance entry set to 1000. dropIndex is then used if it is free,
			// otherwise the first free slot.
			for(int i = 0 ;i<= 7; i++)
			{
				if(!onGroundPos[i])
				{
					P_Unload_Claw.distance[i] = 1000f;
				}
			}
			if(onGroundPos[dropIndex])
			{
				onGroundPos[dropIndex] = false;
				setGroundPosKey = false;
				onGroundPosState = dropIndex;
			}
			else{
				for(int i = 0; i < assetsPosOnGround.Length; i++)
				{
					if(onGroundPos[i] && setGroundPosKey)
					{
						onGroundPos[i] = false;
						setGroundPosKey = false;
						onGroundPosState = i;
					}
				}
			}
		}
		else if(keyUptoSetAssets)
		{
			// Release branch: the same choice, but only slots 0 to 5 get the distance override.
			for(int i = 0 ;i<= 5; i++)
			{
				if(!onGroundPos[i])
				{
					P_Unload_Claw.distance[i] = 1000f;
				}
			}
			if(onGroundPos[dropIndex])
			{
				onGroundPos[dropIndex] = false;
				setGroundPosKey = false;
				onGroundPosState = dropIndex;
			}
			else{
				for(int i = 0; i < assetsPosOnGround.Length; i++)
				{
					if(onGroundPos[i] && setGroundPosKey)
					{
						onGroundPos[i] = false;
						setGroundPosKey = false;
						onGroundPosState = i;
					}
				}
			}
		}
		else{
			// Without a pointer choice the first free slot is taken; if none is free,
			// onGroundPosState keeps its previous value.
			for(int i = 0; i < assetsPosOnGround.Length; i++)
			{
				if(onGroundPos[i] && setGroundPosKey)
				{
					onGroundPos[i] = false;
					setGroundPosKey = false;
					onGroundPosState = i;
				}
			}
		}
		canDragUnload = false;
		iTween.MoveTo(target.gameObject, iTween.Hash(new object[]{"position",targetPosOnGround[onGroundPosState].position,"speed",2.4f,"easetype",iTween.EaseType.easeOutSine,"oncomplete","RopeDownToGround","oncompletetarget",base.gameObject}));
	}
	/// <summary>
	/// Drop step: control is locked while the claw descends to world y 1.3, and then
	/// SetAssetsOnGround releases the asset.
	/// </summary>
	private void RopeDownToGround()
	{
		assetsOnTarget = false;
		canControlUnload = false;
		canDragUnload = false;
		base.gameObject.SendMessage("PlayCageDopAudio");
		iTween.MoveTo(claw.gameObject, iTween.Hash(new object[]{"y",1.3f,"islocal",false,"speed",4,"oncomplete","SetAssetsOnGround","oncompletetarget",base.gameObject,"easetype",iTween.EaseType.linear}));
	}
	private void BindingAssets()
	{
		MoveDownClawToTruck();
	}
	/// <summary>
	/// Releases the asset into its ground slot, resets the cycle to idle and handles milestones.
	/// After 2 drops it enables wall2 and awards the first star, and after 4 it enables wall3 and
	/// awards the second. After 6 it awards the third star, finishes the scene, shuts off input and
	/// sets truckIsMovingBack.
	/// </summary>
	private void SetAssetsOnGround()
	{
		if (!finishUnloadFromTruck)
		{
			ClawOpen();
			assets[assetsId].parent = base.gameObject.transform;
			assets[assetsId].position = assetsPosOnGround[onGroundPosState].position;
			assetsOnTarget = false;
			canControlUnload = true;
			autoWorking = 0;
			assetsOnTarget = false;
			getTruckPosKey = true;
			setGroundPosKey = true;
			truckHeadCollider.enabled = true;
			SetOnGroundCount++;
			// If asset 0 has not been picked yet, the next id defaults to it.
			if (!inTruckPos[0])
			{
				assetsId = 0;
			}
			claw.localPosition = new Vector3(0f, 0f, claw.localPosition.z);
			if (SetOnGroundCount == 2)
			{
				wall1.collider.enabled = false;
				wall2.collider.enabled = true;
				wall3.collider.enabled = false;
				wallState = 2;
				UI_Star.starCountUnload = 1;
				GameObject.Find("StarRoot").SendMessage("UpdateStar");
				GameObject.Find("StarRoot").SendMessage("PlayStarAudio");
			}
			else if (SetOnGroundCount == 4)
			{
				wallState = 3;
				wall1.collider.enabled = false;
				wall2.collider.enabled = false;
				wall3.collider.enabled = true;
				UI_Star.starCountUnload = 2;
				GameObject.Find("StarRoot").SendMessage("UpdateStar");
				GameObject.Find("StarRoot").SendMessage("PlayStarAudio");
			}
			else if (SetOnGroundCount == 6)
			{
				UI_Star.starCountUnload = 3;
				GameObject.Find("StarRoot").SendMessage("UpdateStar");
				GameObject.Find("StarRoot").SendMessage("PlayStarAudio");
				GameObject.Find("CameraObject").SendMessage("FinishUnloadScene");
				wallState = 1;
				wall1.collider.enabled = false;
				wall2.collider.enabled = false;
				wall3.collider.enabled = false;
				for(int i = 0; i < tapCollider.Length; i++){
					tapCollider[i].enabled = false;
				}
				this.littleBuilderAn.Play("GetOn");
				TargetLimit = false;
				// TargetLimit is turned off so that SetTargetStartPos, called 2 s later, can move
				// target to local zero without the height clamp.
				Invoke("SetTargetStartPos",2f);
				truckIsMovingBack = true;
			}
		}
	}
	private void ResetOnGroundState()
	{
		onGroundPosState = 0;
	}
	/// <summary>
	/// Runs after the claw rises; a finished fetch (autoWorking 1) becomes holding (2) and
	/// re-enables control and the truck head collider.
	/// </summary>
	private void SetUnloadIdle2()
	{
		if (inUnloadArea)
		{
			canDragUnload = true;
		}
		if (emptyBalletAOnTarget || emptyBalletBOnTarget)
		{
			canDragUnload = true;
		}
		if (autoWorking == 1)
		{
			canDragUnload = true;
			autoWorking = 2;
			truckHeadCollider.enabled = true;
			canControlUnload = true;
		}
	}
	/// <summary>
	/// Moves target over truck slot setBalletIndex, then MoveClawToTruckPos lowers the claw to
	/// world y 2.25.
	/// </summary>
	private void MoveTargetToSetBalletOnTruck()
	{
		iTween.MoveTo(target.gameObject, iTween.Hash(new object[]{"position",assetsPosOnTruck[setBalletIndex].position,"speed",2.4f,"easetype",iTween.EaseType.easeOutSine,"oncomplete","MoveClawToTruckPos","oncompletetarget",base.gameObject}));
	}
	private void MoveClawToTruckPos()
	{
		canDragUnload = false;
		iTween.MoveTo(claw.gameObject, iTween.Hash(new object[]{"y",2.25f,"islocal",false,"speed",6,"oncomplete","SetBalletOnTruckPos","oncompletetarget",base.gameObject,"easetype",iTween.EaseType.linear}));
	}
	
	private void SetTargetStartPos()
	{
		iTween.MoveTo(target.gameObject, iTween.Hash(new object[]{"position",Vector3.zero,"islocal",true,"time",1,"easetype",iTween.EaseType.linear}));
	}
	private void CloseCollider()
	{
		claw.collider.enabled = false;
	}

	/// <summary>
	/// Truck departure: after 2 s the truck object follows pathgo for 8 s, facing along the path.
	/// </summary>
	private void TruckLeave()
	{
		gameObject.SendMessage("HydraulicMuteTrue");
		gameObject.SendMessage("PlayTruckAudios");
		Invoke("TruckLeaveDelay",2f);

	}

	private void TruckLeaveDelay()
	{
		LeanTween.move(moveobj, pathgo.vec3, 8f, new object[]{"orientToPath",true,"ease",LeanTweenType.easeInQuad});
	}

	private void ResetScene()
	{
		GameObject.Find("A_OVERVIEW_CAMERA_HOME").SendMessage("AutoResetUnloadScene");
	}

	/// <summary>
	/// Follows pathback1 for 5 s and then chains into Back2.
	/// </summary>
	private void Back1()
	{
		LeanTween.move(moveobj, pathback1.vec3, 5f, new object[]{"orientToPath",true,"ease",LeanTweenType.easeOutQuad,"onComplete","Back2","onCompleteTarget",base.gameObject});
	}
	/// <summary>
	/// Resets the round, then reverses the truck along pathback2 for 4 s and ends in Over.
	/// </summary>
	private void Back2()
	{
		truckIsMovingBack = true;
		Reset();
		iTween.MoveTo(target.gameObject, iTween.Hash(new object[]{"position",Vector3.zero,"islocal",true,"time",0.01f,"easetype",iTween.EaseType.linear}));
		CloseTapCollider();
		GameObject.Find("CameraObject").SendMessage("BtnFadeOut_Action");
		littleBuilderAn.gameObject.SendMessage("ResetLegAn");
		littleBuilderAn.Play("Idle");
		gameObject.SendMessage("PlayreverseAudio");
		// truckchild is detached before moveobj is rotated 180 degrees and reattached after, so
		// only the mover turns and the child keeps its facing.
		truckchild.transform.parent = null;
		moveobj.transform.Rotate(0f,180f,0f);
		truckchild.transform.parent = moveobj.transform;
		LeanTween.move(moveobj, pathback2.vec3, 4f, new object[]{"orientToPath",true,"ease",LeanTweenType.easeInOutSine,"onComplete","Over","onCompleteTarget",base.gameObject});
	}

	/// <summary>
	/// Arrival: unlocks input, undoes the 180-degree turn with the same detach step, and plays
	/// GetOff 2 s later.
	/// </summary>
	private void Over(){
		gameObject.SendMessage("StopReverseAudio");
		gameObject.SendMessage("ShutDownEngine");
		TargetLimit = true;
		truckIsMovingBack = false;
		truckchild.transform.parent = null;
		moveobj.transform.Rotate(0f,180f,0f);
		truckchild.transform.parent = moveobj.transform;
		littleBuilderAn.SendMessage("TruckCome");
		Invoke("PlayLittleBuilderAnDelay",2f);
	}
	private void PlayLittleBuilderAnDelay()
	{
		littleBuilderAn.Play("GetOff");
	}

	/// <summary>
	/// Auto action for a release or a still hold. Over the truck it fetches the nearer asset of the
	/// current round's pair; over the unload area while holding an asset, it drops that asset.
	/// </summary>
	private void KeyUpAction()
	{
		if (inTruckArea && canDragUnload && !finishUnloadFromTruck)
		{

			if (Camera.main.transform.localPosition.z < 30f)
			{

				if (wallState == 1 && !P_UnloadControl.assetsOnTarget)
				{
					// Of the pair, the first asset wins only when it is strictly closer to the
					// claw, so a tie takes the second. Each branch starts the fetch and returns.
					float firstDistance = Vector3.Distance(assets[0].position, claw.position);
					float secondDistance = Vector3.Distance(assets[1].position, claw.position);
					if (firstDistance < secondDistance)
					{
						autoWorking = 1;
						getTruckPosKey = false;
						inTruckPos[0] = true;
						assetsId = 0;
						truckHeadCollider.enabled = false;
						TapToAutoGetAssets();
						return;
					}
					autoWorking = 1;
					getTruckPosKey = false;
					inTruckPos[1] = true;
					assetsId = 1;
					truckHeadCollider.enabled = false;
					TapToAutoGetAssets();
					return;
				}
				else if (wallState == 2 && !P_UnloadControl.assetsOnTarget)
				{
					float firstDistance = Vector3.Distance(assets[2].position, claw.position);
					float secondDistance = Vector3.Distance(assets[3].position, claw.position);
					if (firstDistance < secondDistance)
					{
						autoWorking = 1;
						getTruckPosKey = false;
						inTruckPos[2] = true;
						assetsId = 2;
						truckHeadCollider.enabled = false;
						TapToAutoGetAssets();
						return;
					}
					autoWorking = 1;
					getTruckPosKey = false;
					inTruckPos[3] = true;
					assetsId = 3;
					truckHeadCollider.enabled = false;
					TapToAutoGetAssets();
					return;
				}
				else if (wallState == 3 && !P_UnloadControl.assetsOnTarget)
				{
					float firstDistance = Vector3.Distance(assets[4].position, claw.position);
					float secondDistance = Vector3.Distance(assets[5].position, claw.position);
					if (firstDistance < secondDistance)
					{
						autoWorking = 1;
						getTruckPosKey = false;
						inTruckPos[4] = true;
						assetsId = 4;
						truckHeadCollider.enabled = false;
						TapToAutoGetAssets();
						return;
					}
					autoWorking = 1;
					getTruckPosKey = false;
					inTruckPos[5] = true;
					assetsId = 5;
					truckHeadCollider.enabled = false;
					TapToAutoGetAssets();
					return;
				}
				// With the camera close over the truck while an asset is already held, nothing
				// happens.
				return;
			}
		}
		if (inUnloadArea && assetsOnTarget && !emptyBalletAOnTarget && !emptyBalletBOnTarget)
		{
			truckHeadCollider.enabled = false;
			autoWorking = 3;
			TapToAutoSetAssets();
		}
	}
	private void TapColliderEnable(bool colliderKey)
	{
		for (int i = 0; i < this.tapCollider.Length; i++)
		{
			this.tapCollider[i].enabled = colliderKey;
		}
	}
	/// <summary>
	/// Tapping the claw: when idle and empty it fetches the lowest-index asset not yet picked, and
	/// when holding (autoWorking 2) it drops that asset.
	/// </summary>
	private void TapFunction()
	{

		if ((((this.autoWorking == 0) && !P_UnloadControl.assetsOnTarget) && !this.emptyBalletAOnTarget) && !this.emptyBalletBOnTarget)
		{
			this.keyUptoSetAssets = false;
			this.autoWorking = 1;
			if (!this.finishUnloadFromTruck)
			{

				// getTruckPosKey turns false on the first match, so only one asset is taken even
				// though the loop continues.
				for (int i = 0; i < this.inTruckPos.Length; i++)
				{
					if ((!this.inTruckPos[i] && this.getTruckPosKey))
					{
						this.getTruckPosKey = false;
						this.inTruckPos[i] = true;
						this.assetsId = i;
						this.truckHeadCollider.enabled = false;
						this.TapToAutoGetAssets();
					}
				}
			}
		}
		else if ((((this.autoWorking == 2) && P_UnloadControl.assetsOnTarget) && !this.emptyBalletAOnTarget) && !this.emptyBalletBOnTarget)
		{
			this.truckHeadCollider.enabled = false;
			this.autoWorking = 3;
			this.TapToAutoSetAssets();
		}
	}
	private void OpenTapCollider()
	{
		TapColliderEnable(true);
	}
	private void CloseTapCollider()
	{
		TapColliderEnable(false);
	}
	/// <summary>
	/// Makes the same decisions as TapFunction, gated on the release raycast hitting an UnloadTap
	/// collider in camera state 7 while the truck is not moving.
	/// </summary>
	private void TapTruck()
	{
			if(hit.collider.tag == "UnloadTap" && CameraOverView.cameraState == 7 &&!truckIsMovingBack)
			{

				if ((((this.autoWorking == 0) && !P_UnloadControl.assetsOnTarget) && !this.emptyBalletAOnTarget) && !this.emptyBalletBOnTarget)
				{
					this.keyUptoSetAssets = false;
					this.autoWorking = 1;
					if (!this.finishUnloadFromTruck)
					{

						for (int i = 0; i < this.inTruckPos.Length; i++)
						{
							if ((!this.inTruckPos[i] && this.getTruckPosKey))
							{
								this.getTruckPosKey = false;
								this.inTruckPos[i] = true;
								this.assetsId = i;
								this.truckHeadCollider.enabled = false;
								this.TapToAutoGetAssets();
							}
						}
					}
				}
				else if ((((this.autoWorking == 2) && P_UnloadControl.assetsOnTarget) && !this.emptyBalletAOnTarget) && !this.emptyBalletBOnTarget)
				{
					this.truckHeadCollider.enabled = false;
					this.autoWorking = 3;
					this.TapToAutoSetAssets();
				}
			}
	}
}
