/*
 * Spawns tutorial hand prompts for the scene picked by CameraOverView.cameraState (1 brick, 2 dig,
 * 3 roof, 4 paint, 5 cement) when the player has not pressed the mouse for timecount seconds. Each
 * scene has its own timer. Update adds to it, resets it on a mouse press, which also sends
 * DestryThis to that scene's live prompt clones, and, once it passes timecount, resets it again
 * and calls a NewXHand method. Key flags let each prompt spawn once, and TimeCountFor20S and the
 * NewXHandFor3Time methods clear them so prompts can come back. State flags choose which of a
 * scene's two prompts appears.
 */
using UnityEngine;

public class UI_Hand_Control01 : MonoBehaviour {
	
	/// <summary>
	/// Read only by NewBrickHandFor3Time, which reopens brick prompts when the count is 2 or 3; the
	/// other scene counters below work the same way.
	/// </summary>
	public static int BrickSceneCount = 0;
	public Object brick_hand_brick;
	public Object brick_hand_cement;
	
	public Object dig_hand_drag;
	public Object dig_hand_tap;
	
	public Object roof_hand_drag;
	public Object roof_hand_tap;
	
	public Object cement_hand_drag;
	public Object cement_hand_tap;
	
	public Object paint_hand;
	public Object paint_tap;
	
	public Object cement_hand_draw;
	
	/// <summary>
	/// Its rotation is used for the dig and roof prompts, which spawn at the positions of scene
	/// objects.
	/// </summary>
	public Transform zeroRotation;
	
	/// <summary>
	/// Seconds without a press before a prompt is spawned.
	/// </summary>
	public float timecount;
	
	public bool brickHandState;
	/// <summary>
	/// Each key is set once its prompt has spawned and blocks that prompt until a reset clears it.
	/// </summary>
	private bool brickKeyA;
	private bool brickKeyB;
	
	public bool digHandState;
	private bool digTapKey;
	private bool digDragKey;
	
	public bool roofHandState;
	private bool roofTapKey;
	private bool roofDragKey;
	
	private bool paintDragKey;
	
	public bool cementHandState;
	private bool cementTapKey;
	private bool cementDragKey;
	private bool cementDrawKey;
	
	
	/// <summary>
	/// 9.9 works as a fire-now value: whenever timecount is below 9.9, a timer set to it passes the
	/// check on the next frame.
	/// </summary>
	private float brickTimecount = 9.9f;
	private float digTimecount = 9.9f;
	private float roofTimecount = 9.9f;
	private float cementTimecount = 9.9f;
	private float paintTimecount = 9.9f;
	
	
	private float withoutTouch;
	
	
	public static int DigSceneCount;
	public static int RoofSceneCount;
	public static int PaintSceneCount;
	public static int CementSceneCount;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.A))
			{
				NewUnloadHand();
			}
		
		
		// In the overview state all timers return to 9.9, and every pending Invoke on this
		// component is cancelled, including the 20 s reset, TimeCountEnd and the delayed paint
		// tap.
		if (CameraOverView.cameraState == 0)
			{
				brickTimecount = 9.9f;
				digTimecount = 9.9f;
				roofTimecount = 9.9f;
				cementTimecount = 9.9f;
				paintTimecount = 9.9f;
				CancelInvoke();
			}
		
		if (CameraOverView.cameraState == 1)
			{
				// Scheduled only when none is pending. A held button cancels it every frame, so
				// the 20 s count restarts after release.
				if (!IsInvoking("TimeCountFor20S"))
					{
						Invoke("TimeCountFor20S", 20);
					}
				
				brickTimecount += Time.deltaTime;
				if (Input.GetKey(KeyCode.Mouse0))
					{
						CancelInvoke();
						// Brick resets to 6.5 rather than 0, so the gap to the next prompt is
						// timecount minus 6.5; for example, timecount 8 gives 1.5 s.
						brickTimecount = 6.5f;
						if (GameObject.Find("brick_hand_brick(Clone)")!=null)
							{
								GameObject.Find("brick_hand_brick(Clone)").SendMessage("DestryThis");
							}
						if (GameObject.Find("brick_hand_cement(Clone)")!=null)
							{
								GameObject.Find("brick_hand_cement(Clone)").SendMessage("DestryThis");
							}
					}
				if (brickTimecount > timecount)
					{
						brickTimecount = 6.5f;
						NewBrickHand_Brick();
					}
			}
		
		if (CameraOverView.cameraState == 2)
			{
				if (!IsInvoking("TimeCountFor20S"))
					{
						Invoke("TimeCountFor20S", 20);
					}
				
				digTimecount += Time.deltaTime;
				if (Input.GetKey(KeyCode.Mouse0))
					{
						CancelInvoke();
						digTimecount = 0f;
						if (GameObject.Find("dig_hand_drag(Clone)")!=null)
							{
								GameObject.Find("dig_hand_drag(Clone)").SendMessage("DestryThis");
							}
						if (GameObject.Find("dig_hand_tap(Clone)")!=null)
							{
								GameObject.Find("dig_hand_tap(Clone)").SendMessage("DestryThis");
							}
					}
				if (digTimecount > timecount)
					{
						digTimecount = 0f;
						NewDigHand_Drag();
					}
			}
		
		// Roof prompts stop once CraneControl.beamNumberOut reaches 5.
		if (CameraOverView.cameraState == 3 && CraneControl.beamNumberOut < 5)
			{
				if (!IsInvoking("TimeCountFor20S"))
					{
						Invoke("TimeCountFor20S", 20);
					}
				
				roofTimecount += Time.deltaTime;
				if (Input.GetKey(KeyCode.Mouse0))
					{
						CancelInvoke();
						roofTimecount = 0f;
						if (GameObject.Find("roof_hand_drag(Clone)")!=null)
							{
								GameObject.Find("roof_hand_drag(Clone)").SendMessage("DestryThis");
							}
						if (GameObject.Find("roof_hand_tap(Clone)")!=null)
							{
								GameObject.Find("roof_hand_tap(Clone)").SendMessage("DestryThis");
							}
					}
				if (roofTimecount > timecount)
					{
						roofTimecount = 0f;
						NewRoofHand();
					}
			}
		
		if (CameraOverView.cameraState == 5)
			{
				if (!IsInvoking("TimeCountFor20S"))
					{
						Invoke("TimeCountFor20S", 20);
					}
				
				// The draw prompt spawns once, when the cement is full; no reset in this class
				// clears cementDrawKey.
				if (D_CementTargetRotate.cementFull)
					{
						if (!cementDrawKey)
							{
								cementDrawKey = true;
								NewCementDrawHand();
							}
					}
				cementTimecount += Time.deltaTime;
				if (Input.GetKey(KeyCode.Mouse0))
					{
						CancelInvoke();
						cementTimecount = 0f;
						if (GameObject.Find("cement_hand_drag(Clone)")!=null)
							{
								GameObject.Find("cement_hand_drag(Clone)").SendMessage("DestryThis");
							}
						if (GameObject.Find("cement_hand_tap(Clone)")!=null)
							{
								GameObject.Find("cement_hand_tap(Clone)").SendMessage("DestryThis");
							}
						
					}
				if (cementTimecount > timecount)
					{
						cementTimecount = 0f;
						NewCementHand();
					}
			}
		
		if (CameraOverView.cameraState == 4)
			{
				if (!IsInvoking("TimeCountFor20S"))
					{
						Invoke("TimeCountFor20S", 20);
					}
				
				paintTimecount += Time.deltaTime;
				if (Input.GetKey(KeyCode.Mouse0))
					{
						CancelInvoke();
						paintTimecount = 0f;
						if (GameObject.Find("paint_hand(Clone)")!=null)
							{
								GameObject.Find("paint_hand(Clone)").SendMessage("DestryThis");
							}
					}
				
				if (paintTimecount > timecount)
					{
						paintTimecount = 0f;
						NewPaintHand();
					}
				
			}

	}
	
	void NewSweeperHand()
		{
				Instantiate(Resources.Load("SweepCar_handAn"));
		}
		
	void NewUnloadHand()
		{
			Instantiate(Resources.Load("Unload_Hand_tap"));
		}
		
		
	void SetCementDrawKeyFalse()
		{
		}
		
	/// <summary>
	/// Shows the brick prompt when brickHandState is false, otherwise the cement prompt, then flips
	/// the state. From the start (false): call 1 spawns brick, call 2 spawns cement, call 3 spawns
	/// nothing because both keys are set. After TimeCountFor20S (state true, keys clear), the
	/// cement prompt comes first.
	/// </summary>
	void NewBrickHand_Brick()
		{
			if (!brickHandState && !brickKeyA)
				{
					brickKeyA = true;
					Instantiate(brick_hand_brick);
				}
			else
				{
					if (!brickKeyB)
						{
							brickKeyB = true;
							Instantiate(brick_hand_cement);
						}
				
				}
			
			if(brickHandState)
				{
					brickHandState = false;
				}
			else
				{
					brickHandState = true;
				}
		}
		
	/// <summary>
	/// digHandState is not flipped here. SetDigStateTrue and SetDigStateFalse set it, choosing drag
	/// (true) or tap (false), both spawned at C02_Hand's position.
	/// </summary>
	void NewDigHand_Drag()
		{
			if (digHandState)
				{
					if (!digDragKey)
						{
							digDragKey = true;
							Instantiate(dig_hand_drag, GameObject.Find("C02_Hand").transform.position, zeroRotation.rotation);
						}
				}
			else
				{
					if (!digTapKey)
						{
							digTapKey = true;
							Instantiate(dig_hand_tap, GameObject.Find("C02_Hand").transform.position, zeroRotation.rotation);
						}
				}
		}
		
	/// <summary>
	/// Same scheme as dig: roofHandState, set by SetRoofStateTrue and SetRoofStateFalse, chooses
	/// drag or tap at the crane hook.
	/// </summary>
	void NewRoofHand()
		{
				if (roofHandState)
					{
					if (!roofDragKey)
						{
							roofDragKey = true;
							Instantiate(roof_hand_drag, GameObject.Find("F02_Crane:HookRotation").transform.position, zeroRotation.rotation);
						}
				}
			else
				{
					if (!roofTapKey)
						{
							roofTapKey = true;
							Instantiate(roof_hand_tap, GameObject.Find("F02_Crane:HookRotation").transform.position, zeroRotation.rotation);
						}
				}
		}
		
	/// <summary>
	/// cementHandState picks tap or drag, each at most once until its key is cleared, and flips on
	/// every call.
	/// </summary>
	void NewCementHand()
		{
			if (cementHandState)
				{
							if (!cementTapKey)
								{
									cementTapKey = true;
									Instantiate(cement_hand_tap);
								}
				}
			else
			{
						if (!cementDragKey)
							{
								cementDragKey = true;
								Instantiate(cement_hand_drag);
							}
				
			}
			
			if(cementHandState)
				{
					cementHandState = false;
				}
			else
				{
					cementHandState = true;
				}
				
				
		}
		
	/// <summary>
	/// Spawns the paint prompt, then its tap prompt 6.5 s later; a mouse press before then cancels
	/// the tap through CancelInvoke in Update.
	/// </summary>
	void NewPaintHand()
		{
			if (!paintDragKey)
				{
							paintDragKey = true;
							Instantiate(paint_hand);
							Invoke("NewPaintTapHand", 6.5f);
				}
			
		}
		
	void SetBrickStateTrue()
		{
			
		}
		
	void SetBrickStateFalse()
		{
		}
		
	void SetDigStateTrue()
		{
			digHandState = true;
		}
		
	/// <summary>
	/// Two seconds later, TimeCountEnd pushes the dig, roof and cement timers to 9.9, so the
	/// timecount check passes again at once.
	/// </summary>
	void SetDigStateFalse()
		{
			digHandState = false;
			Invoke("TimeCountEnd", 2f);
		}
		
	void SetRoofStateTrue()
		{
			roofHandState = true;
			roofTimecount = 0f;
			
		}
	/// <summary>
	/// Unlike NewRoofHand, this spawns the drag prompt with no key check.
	/// </summary>
	void ShowRoofParty()
		{
			Instantiate(roof_hand_drag, GameObject.Find("F02_Crane:HookRotation").transform.position, zeroRotation.rotation);
		}
	void SetRoofStateFalse()
		{
			roofHandState = false;
			Invoke("TimeCountEnd", 0.7f);
		}
		
	/// <summary>
	/// In NewCementHand, true means the tap prompt, the opposite of dig and roof, where true means
	/// drag.
	/// </summary>
	void SetCementStateTrue()
		{
			cementHandState = true;
			cementTimecount = 0f;
			
		}
	void SetCementStateFalse()
		{
			cementHandState = false;
			Invoke("TimeCountEnd", 0.1f);
		}
		
		
	/// <summary>
	/// Brick and paint timers are left unchanged.
	/// </summary>
	void TimeCountEnd()
		{
			cementTimecount = 9.9f;
			digTimecount = 9.9f;
			roofTimecount = 9.9f;
		}
		
	void NewCementDrawHand()
		{
			Instantiate(cement_hand_draw);
		}
		
	void NewPaintTapHand()
		{
			Instantiate(paint_tap);
		}
	
	/// <summary>
	/// Reopens brick prompts only when BrickSceneCount is 2 or 3; unlike TimeCountFor20S, it
	/// ignores cameraState.
	/// </summary>
	void NewBrickHandFor3Time ()
		{
			if (BrickSceneCount < 4 && BrickSceneCount > 1)
				{
					brickKeyA = false;
					brickKeyB = false;
					brickHandState = true;
					brickTimecount = 9.9f;
				}
		}
		
	void NewDigHandFor3Time ()
		{
			if (DigSceneCount < 4 && DigSceneCount > 1)
			{
				digTapKey = false;
				digDragKey = false;
				digHandState = true;
				digTimecount = 9.9f;
			}
		}
		
	void NewPaintHandFor3Time ()
		{
			if (PaintSceneCount < 4 && PaintSceneCount > 1)
			{
				paintDragKey = false;
				paintTimecount = 9.9f;
			}
		}
		
	void NewRoofHandFor3Time ()
		{
			if (RoofSceneCount < 4 && RoofSceneCount > 1)
			{
				roofDragKey = false;
				roofTapKey = false;
				roofHandState = true;
				roofTimecount = 9.9f;
			}
			
		}
		
	/// <summary>
	/// Unlike the other NewXHandFor3Time methods, this leaves cementHandState unchanged.
	/// </summary>
	void NewCementHandFor3Time ()
		{
			if (CementSceneCount < 4 && CementSceneCount > 1)
			{
				cementTapKey = false;
				cementDragKey = false;
				cementTimecount = 9.9f;
			}
		}
		
		
		/// <summary>
		/// Reopens only the current scene's prompts. It clears their keys, sets the state to true
		/// for brick, dig and roof, and sets the timer to 9.9 so Update can spawn a prompt right
		/// away. The roof branch here does not check beamNumberOut.
		/// </summary>
		void TimeCountFor20S ()
			{
				if (CameraOverView.cameraState == 1)
				{
					brickKeyA = false;
					brickKeyB = false;
					brickHandState = true;
					brickTimecount = 9.9f;
				}
				if (CameraOverView.cameraState == 2)
				{
					digTapKey = false;
					digDragKey = false;
					digHandState = true;
					digTimecount = 9.9f;
				}
				if (CameraOverView.cameraState == 3)
				{
					roofDragKey = false;
					roofTapKey = false;
					roofHandState = true;
					roofTimecount = 9.9f;
				}
				if (CameraOverView.cameraState == 4)
				{
					paintDragKey = false;
					paintTimecount = 9.9f;
				}
				if (CameraOverView.cameraState == 5)
				{
					cementTapKey = false;
					cementDragKey = false;
					cementTimecount = 9.9f;
				}
			}
}
