/*
 * Builds a crane scene from named objects and boxes on layers, hands them to CraneControl and
 * UI_Hand_Control01, then drives it with taps, drags and holds through the SceneTest host. The
 * tests assert on the static flags, parents, tags and positions the scripts leave behind. The
 * constructor resets statics that would otherwise carry over from earlier tests. BuildCrane must
 * run before any input. The last two tests check Crane_guide and F_RoofTile_Audio on their own,
 * each with its own small scene.
 */
using UnityEngine;
using Xunit;

public class CraneTests : SceneTest {
	CraneControl crane;
	GameObject craneTarget, mainRoot, craneSlider;
	Transform craneSRT, craneTargetParent, roofParty, roofPartyTarget;
	/// <summary>
	/// Entries pair by index: beam i is carried to beamTarget i, which sits at x -14 + i on the
	/// frame's y 8.
	/// </summary>
	GameObject[] beams = new GameObject[5], targets = new GameObject[5];
	UI_Hand_Control01 hands;

	/// <summary>
	/// xUnit makes a new instance for each test, but statics live on, so the camera state and the
	/// count of beams out are reset here.
	/// </summary>
	public CraneTests () {
		CameraOverView.cameraState = 3;
		CraneControl.beamNumberOut = 0;
		MainCamera().transform.position = new Vector3(-15, 7, -30);
	}

	/// <summary>The crane scene: beams piled at x -22, their places on the frame at y 8, the roof
	/// panel beside them; the hook hangs from the crane's target, which hangs under the arm.</summary>
	void BuildCrane () {
		craneSRT = new GameObject("craneSRT").transform;
		craneTargetParent = Make("craneTargetParent", new Vector3(0, 10, 0), craneSRT).transform;
		craneTargetParent.rotation = Quaternion.Euler(0, 180, 0);
		craneTarget = Make("craneTarget", new Vector3(-15, 6, -6), craneTargetParent);
		GameObject hook = Make("hook", craneTarget.transform.position, craneTarget.transform);
		GameObject hookRotation = Make("F02_Crane:HookRotation", hook.transform.position, hook.transform);
		mainRoot = Make("mainRoot", new Vector3(0, 15, 0));
		craneSlider = Make("craneSlider", new Vector3(-15, 15, 0), mainRoot.transform);
		GameObject house = new GameObject("house");
		GameObject guide = new GameObject("hookGuide");
		Make("marker", Vector3.zero, guide.transform).AddComponent<Renderer>();
		for (int i = 0; i < 5; i++) {
			// Beams stack at x -22, z -10, half a unit apart from y 4 to 6. Each one holds a
			// single box piece with a rigidbody, and the hook's joint is expected to connect to
			// that piece.
			beams[i] = Make("beam" + i, new Vector3(-22, 4 + 0.5f * i, -10));
			beams[i].AddComponent<Animation>();
			GameObject piece = Box("piece" + i, beams[i].transform.position, new Vector3(3, 0.3f, 0.3f), 0, beams[i].transform);
			piece.AddComponent<Rigidbody>();
			piece.collider.enabled = false;
			targets[i] = Make("beamTarget" + i, new Vector3(-14 + i, 8, -5));
		}
		roofParty = Box("roofParty", new Vector3(-18, 4, -12), Vector3.one).transform;
		roofParty.gameObject.AddComponent<Rigidbody>();
		Make("panel", roofParty.position, roofParty);
		roofPartyTarget = Make("roofPartyTarget", new Vector3(-15, 6, -6)).transform;
		// The last argument to Box matches the masks given to the crane below: 12 for layer_wall,
		// 13 for layerArmWall, and 10 for layer_tap and layerControlArea. No object is put on
		// layer 15, which layer_crane masks.
		Box("wall", new Vector3(-15, 7, -6), new Vector3(40, 30, 0), 12);
		Box("armWall", new Vector3(-15, 7, -4), new Vector3(40, 30, 0), 13);
		Box("F02_Crane:Crane", new Vector3(-10, 4, -20), Vector3.one, 10);
		Box("HookUpDown", new Vector3(-12, 9, -20), Vector3.one, 10);
		Box("F02_Crane:CraneArm", new Vector3(-18, 11, -20), Vector3.one, 10);
		// craneArmWall and bigWall sit far below the scene on layer 14. bigWall serves as both the
		// bigWall collider and the wall transform.
		Collider armWallCollider = Box("craneArmWall", new Vector3(0, -50, 0), Vector3.one, 14).collider;
		GameObject bigWall = Box("bigWall", new Vector3(0, -60, 0), Vector3.one, 14);
		GameObject tempObj = new GameObject("tempObj");
		Rigidbody temp = tempObj.AddComponent<Rigidbody>();
		ConfigurableJoint joint = hook.AddComponent<ConfigurableJoint>();

		GameObject ui = new GameObject("H_UI");
		hands = Script<UI_Hand_Control01>(ui, h => {
			h.timecount = 1000;
			h.roof_hand_drag = Host.Prefab("roof_hand_drag");
			h.zeroRotation = new GameObject("zero").transform;
		});
		crane = Script<CraneControl>(new GameObject("crane"), c => {
			c.craneSRT = craneSRT; c.hookGuide = guide; c.hookJoint = joint; c.tempObj = temp; c.mainRoot = mainRoot;
			c.hook = hook; c.hookRotation = hookRotation; c.beamObj = beams; c.beamTarget = targets; c.house = house;
			c.layer_wall = 1 << 12; c.layer_crane = 1 << 15; c.layer_tap = 1 << 10; c.layerControlArea = 1 << 10; c.layerArmWall = 1 << 13;
			c.craneTarget = craneTarget; c.craneSlider = craneSlider; c.bigWall = bigWall.collider; c.wall = bigWall.transform;
			c.roofParty = roofParty; c.roofPartyTarget = roofPartyTarget; c.craneTargetParent = craneTargetParent;
			c.craneArmWall = armWallCollider; c.beamAudios = house.AddComponent<AudioSource>();
			c.getBeamPosition = Make("getBeamPosition", new Vector3(-22, 4, -10)).transform;
		});
		Host.Frame();
	}

	[Fact]
	public void TapsFetchAndSetFiveBeamsThenTheRoofPanel () {
		BuildCrane();
		Vector3 tapAt = new Vector3(-10, 4, -20);
		// Each lap taps the crane box twice. The first tap fetches beam i onto the hook's joint.
		// The second sets it on its target, tags it BeamOnWall and reparents the beam under house.
		for (int i = 0; i < 5; i++) {
			Tap(tapAt);
			Assert.True(CraneControl.autoWork);
			Until(() => beams[i].animation.IsPlaying("up"), 5, "beam " + i + " picked up");
			Assert.True(CraneControl.beamOnHook);
			Until(() => crane.hookJoint.connectedBody == beams[i].transform.GetChild(0).rigidbody, 5, "beam " + i + " on the hook");
			Host.Run(0.4f);
			Assert.False(hands.roofHandState);

			Tap(tapAt);
			Assert.True(CraneControl.autoSetBeam);
			Until(() => beams[i].animation.IsPlaying("down"), 6, "beam " + i + " set");
			Transform piece = beams[i].transform.GetChild(0);
			Assert.Equal(targets[i].transform.position, piece.position);
			Assert.Equal("BeamOnWall", piece.gameObject.tag);
			Assert.Equal("house", beams[i].transform.parent.name);
			Assert.True(hands.roofHandState);
			Host.Frame();
			// The count is checked one frame after the set. beamOnTarget is checked at i + 1, so
			// lap 0 sets entry 1 and lap 4 sets entry 5.
			Assert.Equal(i + 1, CraneControl.beamNumberOut);
			Assert.True(CraneControl.beamOnTarget[i + 1]);
		}
		// After the fifth beam, the roof-hand clone is expected only after a further 1.1 s.
		Assert.True(GameObject.Find("roof_hand_drag(Clone)") == null);
		Host.Run(1.1f);
		Assert.True(GameObject.Find("roof_hand_drag(Clone)") != null);

		Tap(tapAt);
		Until(() => CraneControl.roofPartyOnHook, 8, "roof panel picked up");
		Assert.Equal("BeamOnWall", roofParty.tag);
		Tap(tapAt);
		Until(() => CraneControl.roofPartyAtTarget, 8, "roof panel set");
		// GetChild(0) is the panel made under roofParty, and it must end at roofPartyTarget.
		Assert.Equal(roofPartyTarget.position, roofParty.GetChild(0).position);
		Assert.False(CraneControl.autoSetBeam || CraneControl.autoWork);
	}

	[Fact]
	public void DraggingTheHookOrArmMovesTheCraneWithinItsClamps () {
		BuildCrane();
		// The hook follows the pointer on the wall, but no higher than 0.5 under the target's parent.
		Drag(new Vector3(-12, 9, 0), new Vector3(-20, 12, 0), 20, false);
		Host.Run(4.1f);
		// Worked example: the pointer ends at y 12, but the target stops at 9.5, half a unit under
		// craneTargetParent at y 10. x follows to -20, and z stays at -6, the plane of the
		// layer-12 wall.
		Assert.Equal(new Vector3(-20, 9.5f, -6), craneTarget.transform.position);
		Host.Hold(false);
		Host.Frame();

		// This drag starts at CraneArm's x and y. While the button is held, craneTargetParent is
		// expected under mainRoot; after release it returns under craneSRT.
		Drag(new Vector3(-18, 11, 0), new Vector3(-10, 11, 0), 10, false);
		Assert.Equal(mainRoot.transform, craneTargetParent.parent);
		Host.Run(1.5f);
		// The arm turns about its upright axis toward the pointer's point on the arm wall.
		Vector3 towards = new Vector3(-10, 15, -4) - mainRoot.transform.position;
		// Both points lie at y 15, so towards is (-10, 0, -4), which is level. The arm's forward
		// must match its direction to within 1e-3.
		Assert.True(Vector3.Distance(mainRoot.transform.rotation * Vector3.forward, towards.normalized) < 1e-3f);
		Assert.Equal(new Vector3(-10.074f, 0, 0), craneSlider.transform.localPosition);
		Host.Hold(false);
		Host.Frame();
		Assert.Equal(craneSRT, craneTargetParent.parent);
	}

	[Fact]
	public void GuideSitsOnTheBeamWhileHeldAndReturnsToTheHook () {
		GameObject hookUpDown = new GameObject("hookUpDown"), beam = Make("beam", new Vector3(3, 2, 1));
		GameObject guide = new GameObject("guide");
		Renderer marker = Make("marker", Vector3.zero, guide.transform).AddComponent<Renderer>();
		Script<Crane_guide>(new GameObject("crane_guide"), g => { g.hookUpDown = hookUpDown; g.guideHook = guide; g.beamObj = new[] { beam }; });
		Host.Frame();
		Host.Hold(true);
		Host.Frame();
		Assert.Equal(beam.transform.position, guide.transform.position);
		Assert.Equal(beam.transform, guide.transform.parent);
		// The marker is hidden while the guide sits on the beam, and shown again once the guide
		// returns under hookUpDown.
		Assert.False(marker.enabled);
		Host.Hold(false);
		Host.Frame();
		Assert.Equal(hookUpDown.transform, guide.transform.parent);
		Assert.True(marker.enabled);
	}

	[Fact]
	public void RoofTileDropsItsSoundOnceTheClipHasPlayed () {
		GameObject tile = new GameObject("tile");
		tile.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
		tile.AddComponent<F_RoofTile_Audio>();
		// Worked example: the clip is 0.5 s long, so the source still exists at 0.5 s and is gone
		// by 0.56 s.
		Host.Run(0.5f);
		Assert.NotNull(tile.GetComponent<AudioSource>());
		Host.Run(0.06f);
		Assert.Null(tile.GetComponent<AudioSource>());
		// This uses != because Unity's overloaded equality reports a destroyed object as null. It
		// checks that only the AudioSource was removed, not the tile.
		Assert.True(tile != null);
	}
}
