/*
 * Drives an excavator scene. Holding or tapping sends the arm target down into a pit, which plays
 * a dig clip and spawns a dirt load in the shovel. A release or tap over a waiting truck swings
 * the arm over the truck, drops the load with physics turned on, and swings back. The steps are
 * chained with iTween moves and timed Invoke calls rather than a state machine, so flags such as
 * shovelFull, moveing, dropEnable and movingToDropPosition carry state between callbacks and gate
 * new input. Drops into a truck are counted and the truck is sent away after four; dig counts
 * award stars, and a pipe branch shows and stops a water leak.
 */
using UnityEngine;

public class C_Dig_Animation : MonoBehaviour {

    public GameObject partical_smoke;

    public GameObject diggerTargetParent;
    /// <summary>
    /// The stand a tapped dig sends the arm to. TapDigger picks it from the eight fields below and
    /// TapMoveUpdateToDig reads it, so it must be set before moveUpdateToDig is raised.
    /// </summary>
    Transform autoDigPosition;
    public Transform autoDigPosition1A;
    public Transform autoDigPosition1B; 
    public Transform autoDigPosition2A;
    public Transform autoDigPosition2B;
    public Transform autoDigPosition3A;
    public Transform autoDigPosition3B;
    public Transform autoDigPosition4A;
    public Transform autoDigPosition4B;
    

    public GameObject digger;
    public GameObject digAnimationPoint;
    public GameObject digTrigger;
    public GameObject ArmAnimation_PitPosition;
    public GameObject ArmAnimation_TruckPosition;
    public Transform ArmAnimation_TruckPosition1;
    public Transform ArmAnimation_TruckPosition2;
    public GameObject ArmAnimation_Scale;


    public GameObject wallFullDirt;
    public GameObject wallEmptyDirt;

    /// <summary>
    /// Static and shared with other scripts. ActiveScript sets it when a dig finishes, and AutoDrop
    /// or DisableDirtInShovel clears it. ShovelStateChange keeps the two wall colliders in step
    /// with it.
    /// </summary>
    public static bool shovelFull;


    public LayerMask truckMusk;

    public LayerMask layer_Digger;
    public LayerMask layer_C_Dig_Slop;

    Ray ray;
    RaycastHit hit;

    public GameObject mainJoint;
    public Camera mainCamera;

    public GameObject moveToEmptyWall;
    public GameObject shovelPoint;

    public Animator littleBuilderInDigger;
    /// <summary>
    /// Mouse coordinates are recorded in LateUpdate while the button is held, so ControlDigger can
    /// compare the current position with the one stored on the previous frame to find the drag
    /// direction.
    /// </summary>
    float lateX, lateY;
    public GameObject shovelJoint;
    public GameObject shovelGeo;
    public Material shovelHighLight;
    public Material shovelOldLight;
    /// <summary>
    /// Both are thresholds for counters that grow by 0.01 per FixedUpdate while the button is held.
    /// With 0.3, a dig or drop starts after roughly thirty fixed steps of holding.
    /// </summary>
    public float digSpeed = 0.3f;
    public float dropSpeed = 0.3f;

    /// <summary>
    /// Static busy flag. It is set when an arm motion starts and cleared by ResetMovinig a few
    /// seconds later; TapDigger ignores taps while it is true.
    /// </summary>
    public static bool moveing;

    Vector3 lateMousePosition;

    float digCounttime;
    float dropCounttime;
    float autoDropCounttime;

    /// <summary>
    /// dropKey lets DropCount count at most one drop per 4 s window, and ResetDropKey reopens it.
    /// totaldrop is raised by TotalDig two seconds after each dirt load appears, and the star
    /// thresholds read it.
    /// </summary>
    bool dropKey = true;
    int totaldrop = 0;

    public GameObject complete;//--------------------recoder
    A_Award award;            //-------------------recoder

    bool autoMove;

    public LayerMask layerTapDigger;
    Vector3 keyDownPosition;




    // Use this for initialization
    void Start()
    {

        // Static fields keep their values between scene loads, so the shovel is marked empty here.
        // The colliders are set to the same state ShovelStateChange gives for an empty shovel.
        shovelFull = false;
        wallFullDirt.collider.enabled = false;
        wallEmptyDirt.collider.enabled = true;
       //--------------------------------recoder
        complete = GameObject.Find("CameraObject");
        if (complete)
        {
            award = complete.GetComponent<A_Award>();
        }
        //-------------------------------------

    }


    void FixedUpdate()
    {
        // These two run every step whatever the camera state, so an arrival or backing signalled
        // while the camera is elsewhere is still handled. Each consumes a one-shot static flag
        // from TruckMove.
        TruckArrive();
        PlayTruckArriveAni();
        // All pointer handling below runs only while CameraOverView.cameraState is 2.
        if (CameraOverView.cameraState == 2)
        {
            TapMoveUpdateToDig();
            TapDigger();
            if (dropEnable)
            {
                TapMoveUpdateToDrop();
            }
            // While the button is held, Dig and Drop each advance their own counter. Dig needs an
            // empty shovel and Drop a full one, so at most one of them can act in a step.
            if (Input.GetKey(KeyCode.Mouse0))
            {
                Dig();
                if (dropEnable)
                {
                    Drop();
                }

            }
            TapTruck();
            // A release over a truck-layer hit with a full shovel sends the arm straight to the
            // truck drop point, unless it is already there.
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                if (dropEnable)
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity, truckMusk.value) && shovelFull)
                    {
                        // localRotation.y is the y component of the joint's quaternion, not an
                        // angle. The window from -0.8 to -0.5 counts as over the truck, and Drop
                        // and ShovelLight test the same window.
                        if (mainJoint.transform.localRotation.y <= -0.5f)
                        {
                            if (mainJoint.transform.localRotation.y >= -0.8f && diggerTargetParent.transform.position != ArmAnimation_TruckPosition.transform.position)
                            {
                                moveing = true;
                                autoMove = true;
                                iTween.MoveTo(diggerTargetParent, iTween.Hash("position", ArmAnimation_TruckPosition.transform.position, "easetype", iTween.EaseType.linear, "time", 0.5f));
                                // 0.5 s matches the MoveTo time, so the dirt drops when the arm
                                // arrives. A drop already queued by holding is not queued again.
                                if (!IsInvoking("AutoDrop"))
                                    Invoke("AutoDrop", 0.5f);
                            }
                        }
                    }
                }
            }

            // On release, KeyUpAutoDig starts a dig at once if the target is below digTrigger with
            // an empty shovel, without waiting for the hold counter.
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                KeyUpAutoDig();
            }
            ShovelLight();
            HitWaterPipe();
            // The truck drop point is re-placed every step from dropTime.
            DropPosition();
        }
    }


    void LateUpdate()
    {
        // Values are only recorded while the button is held, so after a release they keep the last
        // held position.
        if (Input.GetKey(KeyCode.Mouse0))
        {
            lateX = Input.mousePosition.x;
            lateY = Input.mousePosition.y;
            lateMousePosition = Input.mousePosition;
        }
    }

    void TruckArrive()
    {
        // The static flag is cleared first so each arrival is handled in one step only.
        // ResetSlopMessage clears Arrive one second later, so the animator bools act as short
        // signals.
        if (TruckMove.isback)
        {
            TruckMove.isback = false;
            // If builder A is farther from mainJoint than builder B, B is treated as the truck at
            // the digger. The nearer builder is always the one chosen, the same rule DropCount,
            // DisableDirtInShovel and DelayTapTruck use.
            if (GetV3Distance(mainJoint.transform.position, littleBuilderInTruckA.transform.position) > GetV3Distance(mainJoint.transform.position, littleBuilderInTruckB.transform.position))
            {
                dropEnable = true;
                littleBuilderInTruckB.SetBool("Arrive", true);
                Invoke("ResetSlopMessage", 1);
            }
            else
            {
                dropEnable = true;
                littleBuilderInTruckA.SetBool("Arrive", true);
                Invoke("ResetSlopMessage", 1);
            }



        }
    }
    void PlayTruckArriveAni()
    {
        // Same one-shot pattern: the backing flag is consumed and the SlopCome signal follows
        // three seconds later.
        if (TruckMove.backing)
        {
            TruckMove.backing = false;
            Invoke("PlaySlopCome", 3);
        }

    }

    void PlaySlopCome()
    {
        repairLittleBuilder.SetBool("SlopCome", true);
    }

    /// <summary>
    /// Clears every signal bool at once. It is scheduled one second after each arrival or
    /// departure, so the animators see each flag only briefly.
    /// </summary>
    void ResetSlopMessage()
    {
        repairLittleBuilder.SetBool("SlopCome", false);
        repairLittleBuilder.SetBool("SlopLeave", false);
        littleBuilderInTruckA.SetBool("Leave", false);
        littleBuilderInTruckB.SetBool("Leave", false);
        littleBuilderInTruckA.SetBool("Arrive", false);
        littleBuilderInTruckB.SetBool("Arrive", false);
    }

    void Dig()
    {
        // Holding only counts while the target is below digTrigger, the shovel is empty and the
        // "dig" clip is not playing, so a dig in progress is not restarted.
        if (diggerTargetParent.transform.position.y < digTrigger.transform.position.y && !shovelFull && !animation.IsPlaying("dig"))
        {
            digCounttime += 0.01f;

            if (digCounttime > digSpeed)
            {
                digCounttime = 0;
                moveing = true;
                Invoke("ResetMovinig", 3);

                ArmAnimation_Scale.transform.localScale = new Vector3(1f, 1.4f, 1f);

                // The move time is distance / 4, a speed of 4 units per second: a target 2 units
                // from digAnimationPoint takes 0.5 s. PlayDigAnimation is invoked with the same
                // delay, so the dig clip starts as the arm arrives.
                iTween.MoveTo(diggerTargetParent, iTween.Hash("position", digAnimationPoint.transform.position,
                                                                "time", Distance(diggerTargetParent.transform.position, digAnimationPoint.transform.position) / 4,
                                                                "easetype", iTween.EaseType.linear));

                C_Dig_Slop.dig = true;

                // StartFront is raised and cleared 0.2 s later, so the animator sees a short
                // pulse.
                littleBuilderInDigger.SetBool("StartFront", true);
                Invoke("ResetStartFront", 0.2f);
                Invoke("PlayDigAnimation", Distance(diggerTargetParent.transform.position, digAnimationPoint.transform.position) / 4);


            }

        }
    }

    /// <summary>
    /// Needs a truck-layer hit under the pointer, a full shovel and the arm inside the truck
    /// window. The counter then works like digCounttime; past dropSpeed it does the same as a
    /// release over the truck, moving there in 0.5 s and dropping on arrival.
    /// </summary>
    void Drop()
    {
        if (dropEnable)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, truckMusk.value) )
            {
                if (dropEnable && shovelFull )
                {
                    if (mainJoint.transform.localRotation.y <= -0.5f)
                    {
                        if (mainJoint.transform.localRotation.y >= -0.8f)
                        {
                            dropCounttime += 0.01f;

                            if (dropCounttime > dropSpeed)
                            {
                                dropCounttime = 0;
                                moveing = true;

                                autoMove = true;
                                iTween.MoveTo(diggerTargetParent, iTween.Hash("position", ArmAnimation_TruckPosition.transform.position, "easetype", iTween.EaseType.linear, "time", 0.5f));
                                if (!IsInvoking("AutoDrop"))
                                {
                                    Invoke("AutoDrop", 0.5f);
                                }


                            }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Same conditions as Dig, but it fires at once and resets the hold counter. It is also the
    /// final step of a tap dig, called from TapMoveUpdateToDig on arrival.
    /// </summary>
    void KeyUpAutoDig()
    {
        if (diggerTargetParent.transform.position.y < digTrigger.transform.position.y && !shovelFull && !animation.IsPlaying("dig"))
        {
            digCounttime = 0;
            moveing = true;
            Invoke("ResetMovinig", 3);


            // The arm stretch is chosen from the target's height. |y| under 0.5 gives scale 1, 0.5
            // up to 0.8 gives 1.2, and anything deeper gives 1.4 with z 0.95; for example, y =
            // -0.6 gives 1.2.
            if (Mathf.Abs(diggerTargetParent.transform.position.y) < 0.5f)
            {
                ArmAnimation_Scale.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                if (Mathf.Abs(diggerTargetParent.transform.position.y) >= 0.5f && Mathf.Abs(diggerTargetParent.transform.position.y) < 0.8f)
                {
                    ArmAnimation_Scale.transform.localScale = new Vector3(1f, 1.2f, 1f);
                }
                else
                {
                    ArmAnimation_Scale.transform.localScale = new Vector3(1f, 1.4f, 0.95f);
                }
            }
            iTween.MoveTo(diggerTargetParent, iTween.Hash("position", digAnimationPoint.transform.position,
                                                                "time", Distance(diggerTargetParent.transform.position, digAnimationPoint.transform.position) / 4,
                                                                "easetype", iTween.EaseType.linear));

            C_Dig_Slop.dig = true;

            littleBuilderInDigger.SetBool("StartFront", true);
            Invoke("ResetStartFront", 0.2f);

            Invoke("PlayDigAnimation", Distance(diggerTargetParent.transform.position, digAnimationPoint.transform.position) / 4);

        }

    }

    void DropCount()
    {
        // dropTime counts loads dropped into the current truck. The star checks read totaldrop:
        // two finished digs give the first star if there is none yet, and five give the second
        // only once the first is held.
        if (dropKey == true)
        {
            dropKey = false;
            dropTime++;
            //---------------recoder
            if (totaldrop == 2)//2
            {
                if (UI_Star.starCountDig == 0)
                {
                    UI_Star.starCountDig = 1;
                    Debug.Log("1 Star");
                    GameObject.Find("StarRoot").SendMessage("UpdateStar");
                    GameObject.Find("StarRoot").SendMessage("PlayStarAudio");


                }
            }
            else if (totaldrop == 5 && UI_Star.starCountDig == 1)//5
            {
                UI_Star.starCountDig = 2;
                Debug.Log("2 Star");
                GameObject.Find("StarRoot").SendMessage("UpdateStar");
                 GameObject.Find("StarRoot").SendMessage("PlayStarAudio");
            }
            
           //-----------------------------------
            Invoke("ResetDropKey", 4);
            // After the fourth drop, the nearer truck's builder gets Leave and dropping is
            // switched off until TruckArrive re-enables it. TruckGo sends the truck after 2 s, and
            // dropTime restarts at zero for the next truck.
            if (dropTime >= 4)
            {
                dropTime = 0;
                Invoke("TruckGo", 2);
                if (GetV3Distance(littleBuilderInTruckA.transform.position, mainJoint.transform.position) < GetV3Distance(littleBuilderInTruckB.transform.position, mainJoint.transform.position))
                {
                    dropEnable = false;
                    littleBuilderInTruckA.SetBool("Leave", true);
                }
                else
                {
                    dropEnable = false;
                    littleBuilderInTruckB.SetBool("Leave", true);
                }
                repairLittleBuilder.SetBool("SlopLeave", true);
                Invoke("ResetSlopMessage", 1);
            }

        }
    }
    /// <summary>
    /// Euclidean distance, the same value as Vector3.Distance; Distance below computes the same
    /// thing.
    /// </summary>
    float GetV3Distance(Vector3 A, Vector3 B)
    {
        return Mathf.Sqrt(Mathf.Pow(A.x - B.x, 2) + Mathf.Pow(A.y - B.y, 2) + Mathf.Pow(A.z - B.z, 2));
    }
    void TruckGo()
    {
        // Puts the static Rubble.sleep flag on before telling the truck object to move.
        Rubble.sleep = true;
        truck.SendMessage("MoveGo");

    }
    void ResetDropKey()
    {
        dropKey = true;

    }

    /// <summary>
    /// One call schedules the whole drop sequence. Dirt is released at 0.5 s, the idle clip plays
    /// at 1.6 s, the swing back starts at 1.7 s, the drop is counted at 2 s, and the target returns
    /// to the digger as moveing clears at 3 s. The IsInvoking guards stop a second call inside that
    /// window from queuing the count or the release twice.
    /// </summary>
    void AutoDrop()
    {

        partical_smoke.SendMessage("AddSmoke");
        diggerAudiao.SendMessage("DroppingAudio");
        dropCounttime = 0;
        moveing = true;
        shovelFull = false;
        ShovelStateChange();
        animation.Play("drop dirt on truck");
        if (!IsInvoking("DropCount"))
        {
            Invoke("DropCount", 2f);
        }

        // The arm target follows dropAnimationPoint while the drop clip plays, until ResetTarget
        // puts it back under digger.
        diggerTargetParent.transform.parent = dropAnimationPoint.transform;


        shovelJoint.animation.Play("DiggerShovelDrop");
        C_Dig_Slop.dig = false;
        Invoke("ResetTarget", 3);
        if (!IsInvoking("DisableDirtInShovel"))
        {
            Invoke("DisableDirtInShovel", 0.5f);
        }
        Invoke("MoveToEmptyWall", 1.7f);
        Invoke("ResetDigPosition", 1.6f);

        littleBuilderInDigger.SetBool("StartBack", true);
        Invoke("ResetStartBack", 0.2f);

        Invoke("ResetMovinig", 3);
    }
    void ResetStartBack()
    {
        littleBuilderInDigger.SetBool("StartBack", false);
    }
    void ResetStartFront()
    {
        littleBuilderInDigger.SetBool("StartFront", false);
    }
    void ResetTarget()
    {
        diggerTargetParent.transform.parent = digger.transform;
    }
    void ResetDigPosition()
    {
        animation.Play("idle_shovel empty");
    }
    void ResetMovinig()
    {
        moveing = false;
    }

    /// <summary>
    /// Runs 2.7 s after the dig clip starts. It returns the target to the digger, moves
    /// digAnimationPoint back to the pit stand for the next dig, and marks the shovel full.
    /// </summary>
    void ActiveScript()
    {
        diggerTargetParent.transform.parent = digger.transform;
        digAnimationPoint.transform.position = ArmAnimation_PitPosition.transform.position;
        shovelFull = true;
        ShovelStateChange();
    }

    void ShovelStateChange()
    {
        if (shovelFull)
        {
            wallFullDirt.collider.enabled = true;
            wallEmptyDirt.collider.enabled = false;

        }
        else
        {
            wallFullDirt.collider.enabled = false;
            wallEmptyDirt.collider.enabled = true;
        }
    }

    void MoveToEmptyWall()
    {
        // Giving the pivot the joint's rotation first leaves the joint with no local rotation
        // under it, so when the pivot reaches mainJointRotate's rotation the joint does too.
        // Reparenting keeps world poses, so nothing jumps; ResetTargetAndMainJoint hands both back
        // to the pivot's own parent at 1.3 s, after the 1 s turn.
        mainJointParent.transform.rotation = mainJoint.transform.rotation;
        mainJoint.transform.parent = mainJointParent.transform;
        diggerTargetParent.transform.parent = mainJointParent.transform;
        iTween.RotateTo(mainJointParent, iTween.Hash("rotation", mainJointRotate.transform.rotation.eulerAngles, "easetype", iTween.EaseType.linear, "time", 1, "onupdate", "RotateToLeft", "onupdatetarget", diggerAudiao, "oncomplete", "StopRotatingAudio", "oncompletetarget", diggerAudiao));
        Invoke("ResetTargetAndMainJoint", 1.3f);
    }

    /// <summary>
    /// Turns toward dropRotate over 1.5 s while lifting the target to local height 2.5 in 0.4 s.
    /// Every update marks movingToDropPosition, and the lift's completion schedules FinishDrop to
    /// clear it 3 s later, which keeps TapDigger and DelayTapTruck idle meanwhile.
    /// </summary>
    void MoveToDropPosition()
    {
        mainJointParent.transform.rotation = mainJoint.transform.rotation;
        mainJoint.transform.parent = mainJointParent.transform;
        diggerTargetParent.transform.parent = mainJointParent.transform;
        iTween.RotateTo(mainJointParent, iTween.Hash("rotation", dropRotate.transform.rotation.eulerAngles, "easetype", iTween.EaseType.linear, "onupdate", "MovingToDrop", "onupdatetarget", gameObject, "oncomplete", "Stop", "oncompletetarget", gameObject, "time", 1.5f));
        iTween.MoveTo(diggerTargetParent, iTween.Hash("position", new Vector3(diggerTargetParent.transform.localPosition.x, 2.5f, diggerTargetParent.transform.localPosition.z), "islocal", true, "onupdate", "MovingToDrop", "onupdatetarget", gameObject, "oncomplete", "AtDropPosition", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInSine, "time", 0.4f));
        Invoke("ResetTargetAndMainJoint", 1.3f);
    }

    void ResetTargetAndMainJoint()
    {
        mainJoint.transform.parent = mainJointParent.transform.parent;
        diggerTargetParent.transform.parent = mainJointParent.transform.parent;
    }

    public GameObject truck;
    int dropTime = 0;
    float digTimecount = 0;
    public Object rubblePrefab;
    public Transform rubbleInstancePos;
    private GameObject DirtInShovel;

    /// <summary>
    /// Spawns the load as a child of shovelJoint so it rides with the shovel, and tags it "Rubble".
    /// TotalDig counts the dig two seconds later.
    /// </summary>
    void ShowDirtInShovel()
    {
        GameObject.Find("H_UI").SendMessage("SetDigStateFalse");
        DirtInShovel = (GameObject)Instantiate(rubblePrefab, rubbleInstancePos.position, rubbleInstancePos.transform.rotation);
        DirtInShovel.tag = "Rubble";
        DirtInShovel.transform.parent = shovelJoint.transform;
        Invoke("TotalDig", 2f); //------------------recorder
    }
    //---------------------recoder
    void TotalDig()
    {
        // Reaching exactly 7 sets three stars and finishes the award. Later digs pass 7 and do not
        // repeat this.
        totaldrop++;
        print(totaldrop);
        
        if (totaldrop == 7)
        {
            print("dig complete");
            UI_Star.starCountDig = 3;
            GameObject.Find("StarRoot").SendMessage("UpdateStar");
             GameObject.Find("StarRoot").SendMessage("PlayStarAudio");
            // award stays null if "CameraObject" was not found in Start; then there is no award to
            // record.
            if (award)
                award.FinishDigScene();
        }
    }
    //-------------------------------

    public GameObject truckA;
    public GameObject truckB;
    void DisableDirtInShovel()
    {
        GameObject.Find("H_UI").SendMessage("SetDigStateTrue");
        // The load is handed to the first child of the nearer truck and retagged. Physics is
        // switched on a moment later by SetRubbleActive.
        if (GetV3Distance(mainJoint.transform.position, littleBuilderInTruckA.transform.position) > GetV3Distance(mainJoint.transform.position, littleBuilderInTruckB.transform.position))
        {
            DirtInShovel.transform.parent = truckB.transform.GetChild(0).transform;
        }
        else
        {
            DirtInShovel.transform.parent = truckA.transform.GetChild(0).transform;
        }
        DirtInShovel.tag = "RubbleInTruck";
        if (!IsInvoking("SetRubbleActive"))
        {
            Invoke("SetRubbleActive", 0.01f);
        }
        Invoke("ResetDirtINshovel", 1);
        shovelFull = false;
        ShovelStateChange();
    }

    /// <summary>
    /// Expects the load to have at least seven children, each with a rigidbody and a collider. Only
    /// indices 0 to 6 are switched on.
    /// </summary>
    void SetRubbleActive()
    {
        DirtInShovel.transform.GetChild(0).rigidbody.useGravity = true;
        DirtInShovel.transform.GetChild(1).rigidbody.useGravity = true;
        DirtInShovel.transform.GetChild(2).rigidbody.useGravity = true;
        DirtInShovel.transform.GetChild(3).rigidbody.useGravity = true;
        DirtInShovel.transform.GetChild(4).rigidbody.useGravity = true;
        DirtInShovel.transform.GetChild(5).rigidbody.useGravity = true;
        DirtInShovel.transform.GetChild(6).rigidbody.useGravity = true;
        DirtInShovel.transform.GetChild(0).collider.enabled = true;
        DirtInShovel.transform.GetChild(1).collider.enabled = true;
        DirtInShovel.transform.GetChild(2).collider.enabled = true;
        DirtInShovel.transform.GetChild(3).collider.enabled = true;
        DirtInShovel.transform.GetChild(4).collider.enabled = true;
        DirtInShovel.transform.GetChild(5).collider.enabled = true;
        DirtInShovel.transform.GetChild(6).collider.enabled = true;
    }

    void ResetDirtINshovel()
    {
        Rubble.sleep = true;
    }

    float Distance(Vector3 A, Vector3 B)
    {
        return Mathf.Abs(Mathf.Sqrt(Mathf.Pow((B.x - A.x), 2) + Mathf.Pow((B.y - A.y), 2) + Mathf.Pow((B.z - A.z), 2)));
       
    }

    public GameObject slope;
    public AudioSource rotateAudio;
    /// <summary>
    /// The slope message, the audio and the reparenting run on every call. The clips, the dirt
    /// spawn and ActiveScript are scheduled only if no dirt spawn is already pending.
    /// </summary>
    void PlayDigAnimation()
    {
        moveing = true;
        slope.SendMessage("GetBigArea");
        diggerAudiao.SendMessage("DiggingAudiao");
        diggerTargetParent.transform.parent = digAnimationPoint.transform;
        if (!IsInvoking("ShowDirtInShovel"))
        {
            Invoke("ShowDirtInShovel", 1);
            shovelJoint.animation.Play("DiggerShovelDig");
            animation.Play("dig");
            Invoke("ActiveScript", 2.7f);
        }
    }

    /// <summary>
    /// The mouse direction comes from the difference with lateX from the previous frame. Touch uses
    /// the first touch's per-frame delta, with a 2-pixel dead zone.
    /// </summary>
    void ControlDigger()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            if (Input.mousePosition.x - lateX > 0)
            {
                littleBuilderInDigger.SetBool("StartRight", true);
                littleBuilderInDigger.SetBool("StartLeft", false);
            }
            if (Input.mousePosition.x - lateX < 0)
            {
                littleBuilderInDigger.SetBool("StartLeft", true);
                littleBuilderInDigger.SetBool("StartRight", false);
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).deltaPosition.x > 2)
            {
                littleBuilderInDigger.SetBool("StartLeft", true);
            }
        }
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).deltaPosition.x < -2)
            {
                littleBuilderInDigger.SetBool("StartRight", true);
            }
        }


    }

    /// <summary>
    /// Dig checks the same condition itself, so this only adds an outer test.
    /// </summary>
    void AutoDig()
    {
        if (diggerTargetParent.transform.position.y < digTrigger.transform.position.y && !shovelFull && !animation.IsPlaying("dig"))
        {
            Dig();
        }
    }



    void ShovelLight()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            // && binds tighter than ||. The shovel is highlighted when the target is below
            // digTrigger with an empty shovel, or when the shovel is full with the arm inside the
            // truck window, the arm states in which Dig and Drop can act.
            if (diggerTargetParent.transform.position.y < digTrigger.transform.position.y && !shovelFull || (shovelFull && mainJoint.transform.localRotation.y <= -0.5f && mainJoint.transform.localRotation.y >= -0.8f))
            {
                shovelGeo.renderer.material = shovelHighLight;
            }
            else
            {
                shovelGeo.renderer.material = shovelOldLight;
            }

        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            shovelGeo.renderer.material = shovelOldLight;

        }


    }



    bool tapDelay;
    void ActiveTapDelay()
    {
        tapDelay = false;
    }
    /// <summary>
    /// A tap is a press and release within 20 pixels on each axis over layerTapDigger. It is
    /// ignored while the target sits under either named animation node, while moving to the drop
    /// position, or while moveing is set. Every release sets tapDelay, blocking further releases
    /// for 1 s whether or not the ray hits.
    /// </summary>
    void TapDigger()
    {
        if(diggerTargetParent.transform.parent.name != "C02a_Digger_01:ArmAnimation_Pit" && diggerTargetParent.transform.parent.name != "C02a_Digger_01:ArmAnimatiom_Truck" && !movingToDropPosition &&!moveing)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerTapDigger.value))
                {
                   
                    keyDownPosition = Input.mousePosition;
                    
                }

            }
            if (Input.GetKeyUp(KeyCode.Mouse0) && !tapDelay)
            {
                tapDelay = true;
                Invoke("ActiveTapDelay", 1.0f);
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerTapDigger.value) && hit.collider.tag != "DigTruck")
                {
                    if (Mathf.Abs(keyDownPosition.x - Input.mousePosition.x) < 20)
                    {
                        if (Mathf.Abs(keyDownPosition.y - Input.mousePosition.y) < 20)
                        {
                            if (!shovelFull)
                            {
                            
                                    // Taps 1 to 4 go to the A stands and taps 5 to 8 to the B
                                    // stands. From the ninth on, Random.Range(5, 9) excludes its
                                    // upper bound and picks 5 to 8, so only B stands are reused.
                                    tapDig++;
                                    moveing = true;
                                    moveUpdateToDig = true;
                                    if (tapDig > 8)
                                    {
                                        tapDig = Random.Range(5, 9);
                                    }
                                    switch (tapDig)
                                    {
                                        case 1:
                                            autoDigPosition = autoDigPosition1A;
                                            break;
                                        case 2:
                                            autoDigPosition = autoDigPosition2A;
                                            break;
                                        case 3:
                                            autoDigPosition = autoDigPosition3A;
                                            break;
                                        case 4:
                                            autoDigPosition = autoDigPosition4A;
                                            break;
                                        case 5:
                                            autoDigPosition = autoDigPosition1B;
                                            break;
                                        case 6:
                                            autoDigPosition = autoDigPosition2B;
                                            break;
                                        case 7:
                                            autoDigPosition = autoDigPosition3B;
                                            break;
                                        case 8:
                                            autoDigPosition = autoDigPosition4B;
                                            break;
                                        default:
                                            break;
                                    }
                                
                            }
                            else if (dropEnable)
                            {

                                    // With a full shovel, the tap swings the arm toward the drop
                                    // position. DropMessage 1.5 s later starts the step-by-step
                                    // move to the truck.
                                    MoveToDropPosition();
                                    Invoke("DropMessage", 1.5f);
                                
                            }

                        }
                    }
                }
            }
        }
    }

    void DropMessage()
    {
        moveing = true;
        moveUpdateToDrop = true;
    }

    int tapDig;

    bool moveUpdateToDrop = false;
    bool moveUpdateToDig = false;
    void TapMoveUpdateToDig()
    {

        // MoveUpdate is reissued every step toward autoDigPosition. Unity's Vector3 == is
        // approximate, so arrival is detected within a tiny distance; the dig then starts as it
        // would on a release.
        if (moveUpdateToDig)
        {
            iTween.MoveUpdate(diggerTargetParent, iTween.Hash("position", autoDigPosition, "time", 2.5f));

            if (diggerTargetParent.transform.position == autoDigPosition.position)
            {
                moveUpdateToDig = false;
                KeyUpAutoDig();
                Invoke("ResetMovinig",3);
            }
        }
    }
    void TapMoveUpdateToDrop()
    {
        if (dropEnable)
        {

            if (moveUpdateToDrop)
            {
                // Same pattern toward the truck drop point, at speed 2. Arrival runs AutoDrop
                // directly and holds moveing for 5 s.
                iTween.MoveUpdate(diggerTargetParent, iTween.Hash("position", ArmAnimation_TruckPosition.transform.position,"speed",2));

                if (diggerTargetParent.transform.position == ArmAnimation_TruckPosition.transform.position)
                {
                    moveUpdateToDrop = false;
                    AutoDrop();
                    Invoke("ResetMovinig",5);
                }
            }

        }
    }

    public ParticleEmitter water;
    public Animator repairLittleBuilder;
    public Animator littleBuilderInTruckA;
    public Animator littleBuilderInTruckB;
    public GameObject patch;
    public GameObject center;
    public GameObject DropSandOntruckAnimation;
    public GameObject dropAnimationPoint;
    public Transform mainJointRotate;
    public Transform dropRotate;
    public GameObject mainJointParent;
    void HitWaterPipe()
    {
        WaterGrowUp();
        // More than three pipe hits start the leak. The audio message is sent only on the step
        // where emit turns on, while Surprised is pulsed and center hidden on every step the count
        // stays above three.
        if (C_Dig_Pipe.hitTimes > 3)
        {
            if (!water.emit)
            {
                GameObject.Find("BrokenPipeAudiaoObject").SendMessage("WaterOut");
            }
            water.emit = true;
            repairLittleBuilder.SetBool("Surprised", true);
            Invoke("ResetSurprised", 0.1f);
            center.SetActive(false);

        }

        // While the repair builder's Repair bool is set, the hit count is zeroed and
        // ResetWaterEmit is scheduled 6 s later, which stops the water and shows the patch again.
        if (repairLittleBuilder.GetBool("Repair"))
        {
            C_Dig_Pipe.hitTimes = 0;
            Invoke("ResetWaterEmit", 6);
        }



        if (water.emit)
        {
            patch.SetActive(false);
            center.SetActive(false);
        }
    }

    void WaterGrowUp()
    {
        if (water.emit)
        {
            // Moves the water's lifetime a step towards 2 each step while it flows.
            water.maxEnergy = iTween.FloatUpdate(water.maxEnergy, 2, 50);
        }
    }

    /// <summary>
    /// Eases maxEnergy toward 0 at the slow rate 0.2, the counterpart of WaterGrowUp.
    /// </summary>
    void WaterGrowDown()
    {
        water.maxEnergy = iTween.FloatUpdate(water.maxEnergy, 0, 0.2f);
    }

    void ResetSurprised()
    {
        repairLittleBuilder.SetBool("Surprised", false);
    }

    void ResetWaterEmit()
    {
        // The stop sound is sent only if water was flowing.
        if (water.emit)
        {
            GameObject.Find("BrokenPipeAudiaoObject").SendMessage("StopWaterAudio");
        }
        water.emit = false;
        patch.SetActive(true);
        center.SetActive(false);
    }

    /// <summary>
    /// Places the shared drop point that Drop, the release handler and TapMoveUpdateToDrop all aim
    /// for.
    /// </summary>
    void DropPosition()
    {
        if (dropTime < 4)
        {
            ArmAnimation_TruckPosition.transform.position = ArmAnimation_TruckPosition2.position;
        }
        else
        {
            ArmAnimation_TruckPosition.transform.position = ArmAnimation_TruckPosition1.position;
        }
    }


    public LayerMask layerTapTruck;
    Vector2 keyDownTapTruckPos;
    bool movingToDropPosition;
    void TapTruck()
    {
        // Sending the truck away early is offered only after at least one drop into it and while
        // dropping is enabled. The real check runs 0.2 s after release.
        if (dropTime > 0 && dropEnable)
        {
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {

                        keyDownTapTruckPos = Input.mousePosition;

                    
                }

                if (Input.GetKeyUp(KeyCode.Mouse0))
                {
                    Invoke("DelayTapTruck", 0.2f);
                }
            
        }

    }

    void DelayTapTruck()
    {
        if (!movingToDropPosition)
        {
            // The pointer is read again in the delayed call, so the release point used is where
            // the pointer is 0.2 s later. The press and that point must be within 10 pixels of
            // each other on each axis.
            if (Mathf.Abs(keyDownTapTruckPos.x - Input.mousePosition.x) < 10)
            {
                if (Mathf.Abs(keyDownTapTruckPos.y - Input.mousePosition.y) < 10)
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerTapTruck))
                    {
                
                            if (GetV3Distance(mainJoint.transform.position, littleBuilderInTruckA.transform.position) < GetV3Distance(mainJoint.transform.position, littleBuilderInTruckB.transform.position))
                            {
                                dropEnable = false;
                                littleBuilderInTruckA.SetBool("Leave", true);
                                dropTime = 0;
                            }
                            else
                            {
                                dropEnable = false;
                                littleBuilderInTruckB.SetBool("Leave", true);
                                dropTime = 0;
                            }
                            repairLittleBuilder.SetBool("SlopLeave", true);
                            Invoke("ResetSlopMessage", 1);
                            if (!IsInvoking("TruckGo"))
                            {
                                Invoke("TruckGo", 2);
                            }
                        }

                        
                    }
                }
            }
        }
    

    public GameObject diggerAudiao;
    /// <summary>
    /// Static gate for dropping. It is off from a truck's departure until TruckArrive sees the next
    /// truck.
    /// </summary>
    public static bool dropEnable=true;
    void MovingToDrop()
    {
        movingToDropPosition = true;
    }

    /// <summary>
    /// Called when the lift in MoveToDropPosition completes.
    /// </summary>
    void AtDropPosition()
    {
        Invoke("FinishDrop", 3);
    }

    void FinishDrop()
    {
        movingToDropPosition = false;
    }
}
