/*
 * Tests the idle-hint controller UI_Hand_Control01 and the hint hands it spawns. Each hint prefab
 * carries the Hint component, so every spawn appends its name to the static Hint.made list. Made
 * compares that list, in order, against the expected hints. The constructor resets the shared
 * static flags and the list, registers the unload resource and places the two anchor objects used
 * by dig and roof hints. Tests then set CameraOverView.cameraState and advance the clock, or send
 * controller messages, to choose the next hint.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A test's hint prefab: it notes its name when it appears and goes when told to.</summary>
public class Hint : MonoBehaviour {
	/// <summary>
	/// Static and shared across tests, which is why the HintTests constructor clears it; xUnit
	/// builds a new instance for each test.
	/// </summary>
	public static List<string> made = new List<string>();
	void Awake () { made.Add(name); }
	void DestryThis () { Destroy(gameObject); }
}

public class HintTests : SceneTest {
	UI_Hand_Control01 hands;

	public HintTests () {
		Hint.made.Clear();
		// These statics outlive a test, so each test starts with no beams out and cement not full;
		// setting cementFull later brings the cement draw hint.
		CraneControl.beamNumberOut = 0;
		D_CementTargetRotate.cementFull = false;
		Host.AddResource("Unload_Hand_tap", HintPrefab("Unload_Hand_tap"));
		Make("C02_Hand", new Vector3(1, 2, 3));
		Make("F02_Crane:HookRotation", new Vector3(4, 5, 6));
		// Each hint field gets its own named prefab, so the order in Hint.made shows exactly which
		// hint the controller picked.
		hands = Script<UI_Hand_Control01>(new GameObject("H_UI"), h => {
			h.timecount = 11;
			h.zeroRotation = new GameObject("zero").transform;
			h.brick_hand_brick = HintPrefab("brick_hand_brick"); h.brick_hand_cement = HintPrefab("brick_hand_cement");
			h.dig_hand_drag = HintPrefab("dig_hand_drag"); h.dig_hand_tap = HintPrefab("dig_hand_tap");
			h.roof_hand_drag = HintPrefab("roof_hand_drag"); h.roof_hand_tap = HintPrefab("roof_hand_tap");
			h.cement_hand_drag = HintPrefab("cement_hand_drag"); h.cement_hand_tap = HintPrefab("cement_hand_tap");
			h.paint_hand = HintPrefab("paint_hand"); h.paint_tap = HintPrefab("paint_tap"); h.cement_hand_draw = HintPrefab("cement_hand_draw");
		});
	}

	static GameObject HintPrefab (string name) {
		GameObject prefab = Host.Prefab(name);
		prefab.AddComponent<Hint>();
		return prefab;
	}

	void Made (params string[] names) {
		// Instantiate appends (Clone) to copy names, so it is stripped before comparing the whole
		// sequence.
		Assert.Equal(names, Hint.made.ConvertAll(n => n.Replace("(Clone)", "")));
	}

	[Fact]
	public void EachStateShowsItsHintWhenIdleAndAPressTakesItAway () {
		// Indexed by camera state 1 to 5, with slot 0 unused; each entry is the first hint
		// expected in that state.
		string[] first = { null, "brick_hand_brick", "dig_hand_tap", "roof_hand_tap", "paint_hand", "cement_hand_drag" };
		for (int state = 1; state <= 5; state++) {
			CameraOverView.cameraState = state;
			// The idle count starts at 9.9, so with timecount 11 the hint comes after 1.1 s.
			Host.Run(1f);
			Assert.Null(GameObject.Find(first[state] + "(Clone)"));
			Host.Run(0.2f);
			GameObject hint = GameObject.Find(first[state] + "(Clone)");
			Assert.NotNull(hint);
			// Only the dig and roof hints are placed on an anchor: the hand object for state 2 and
			// the crane hook for state 3.
			if (state == 2 || state == 3) {
				Assert.Equal(GameObject.Find(state == 2 ? "C02_Hand" : "F02_Crane:HookRotation").transform.position, hint.transform.position);
			}
			// A press and then a release remove the shown hint. Unity's overloaded == reports the
			// destroyed object as null.
			Host.Hold(true);
			Host.Frame();
			Host.Hold(false);
			Host.Frame();
			Assert.True(hint == null);
			CameraOverView.cameraState = 0;
			Host.Frame();
		}
		Made("brick_hand_brick", "dig_hand_tap", "roof_hand_tap", "paint_hand", "cement_hand_drag");
	}

	[Fact]
	public void StateMessagesPickTheNextHintAndTwentyIdleSecondsReArm () {
		CameraOverView.cameraState = 2;
		// The dig tap hint appears within 1.2 s. SetDigStateTrue then switches the next hint to
		// the drag hand, which shows 11.1 s later. A further 9 s of idling shows it again, about
		// twenty idle seconds after the first.
		Host.Run(1.2f);
		hands.gameObject.SendMessage("SetDigStateTrue");
		Host.Run(11.1f);
		Made("dig_hand_tap", "dig_hand_drag");
		Host.Run(9f);
		Made("dig_hand_tap", "dig_hand_drag", "dig_hand_drag");

		CameraOverView.cameraState = 0;
		Host.Frame();
		CameraOverView.cameraState = 3;
		// With the roof flag set, no hint is added during the following 1.2 s.
		hands.gameObject.SendMessage("SetRoofStateTrue");
		Host.Run(1.2f);
		Assert.Equal(3, Hint.made.Count);
		hands.gameObject.SendMessage("SetRoofStateFalse");
		// 0.7 s later the count is put at 9.9, so the tap hint follows 1.1 s after that.
		Host.Run(1.7f);
		Assert.Equal(3, Hint.made.Count);
		Host.Run(0.2f);
		// ShowRoofParty brings the roof drag hint within one frame.
		hands.gameObject.SendMessage("ShowRoofParty");
		Host.Frame();
		Made("dig_hand_tap", "dig_hand_drag", "dig_hand_drag", "roof_hand_tap", "roof_hand_drag");

		Hint.made.Clear();
		CameraOverView.cameraState = 0;
		Host.Frame();
		// In paint state the hand hint and then the tap hint both appear within 7.6 s.
		CameraOverView.cameraState = 4;
		Host.Run(7.6f);
		Made("paint_hand", "paint_tap");
		CameraOverView.cameraState = 5;
		Host.Run(1.2f);
		D_CementTargetRotate.cementFull = true;
		Host.Frames(3);
		Made("paint_hand", "paint_tap", "cement_hand_drag", "cement_hand_draw");
		// A cement hint leaves the brick order alone: the brick scene starts with its brick hand.
		CameraOverView.cameraState = 1;
		Host.Run(5.7f);
		// Within 5.7 s the brick state shows its brick hint and then its cement hint. The A key
		// then adds Unload_Hand_tap, the resource registered in the constructor.
		Host.keys.Add(KeyCode.A);
		Host.Frame();
		Made("paint_hand", "paint_tap", "cement_hand_drag", "cement_hand_draw", "brick_hand_brick", "brick_hand_cement", "Unload_Hand_tap");
	}

	/// <summary>A hint hand as its prefab was: root, scaled part, moving part, mesh, path and targets.</summary>
	static Hand_Share Hand (string name, out GameObject root) {
		// Builds the hierarchy Hand_Share is given: scale_CTR under handMain under the root, two
		// targets 2 units along x and y, and the trail off at the start.
		GameObject r = root = new GameObject(name);
		GameObject main = Make("handMain", Vector3.zero, r.transform);
		GameObject scale = Make("scale_CTR", Vector3.zero, main.transform);
		return Script<Hand_Share>(r, h => {
			h.scale_CTR = scale.transform; h.handMain = main.transform; h.rootObj = r;
			h.handMesh = Make("mesh", Vector3.zero, scale.transform).AddComponent<Renderer>();
			h.hand = main.AddComponent<Animator>();
			h.handPath = main.AddComponent<TrailRenderer>();
			h.handPath.enabled = false;
			h.tapParticle = main.AddComponent<ParticleSystem>();
			h.handTarget = Make("handTarget", new Vector3(2, 0, 0), r.transform).transform;
			h.handTarget2 = Make("handTarget2", new Vector3(0, 2, 0), r.transform).transform;
			h.target = Make("target", Vector3.zero, r.transform).transform;
			h.canSeeScale = 0.1f; h.MoveScale = 1f; h.moveTime = 0.5f;
		});
	}

	[Fact]
	public void AHintHandScalesInShowsItsPathMovesAndGoes () {
		CameraOverView.cameraState = 2;
		GameObject dragRoot, tapRoot;
		// Two dig-state hands run side by side: the drag one shows its trail and the tap one plays
		// its particles instead.
		Hand_Share drag = Hand("dig_hand_drag", out dragRoot), tap = Hand("dig_hand_tap", out tapRoot);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, drag.scale_CTR.localScale);
		Assert.False(drag.handMesh.enabled);
		Host.Run(0.6f);
		Assert.Equal(Vector3.one, drag.scale_CTR.localScale);
		Assert.True(drag.handMesh.enabled);
		Assert.True(drag.hand.GetCurrentAnimatorStateInfo(0).IsName("Start"));
		Host.Run(1.1f);
		Assert.True(drag.handPath.enabled);
		Assert.True(tap.tapParticle.isPlaying && !tap.handPath.enabled);
		Host.Run(0.9f);
		// By 3.6 s both effects have stopped and the drag hand sits exactly on handTarget.
		Assert.False(drag.handPath.enabled || tap.tapParticle.isPlaying);
		Assert.Equal(drag.handTarget.position, drag.handMain.position);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, drag.scale_CTR.localScale);
		Assert.False(drag.handMesh.enabled);
		Assert.True(drag.hand.GetCurrentAnimatorStateInfo(0).IsName("End"));
		// At 4.6 s the hand is scaled out and in its End state but its root still exists; both
		// roots are destroyed by 5.55 s.
		Assert.True(dragRoot != null);
		Host.Run(0.95f);
		Assert.True(dragRoot == null && tapRoot == null);
	}

	[Fact]
	public void PaintHintsOnlyScaleInAndRunOnTheirAnimationsMessages () {
		CameraOverView.cameraState = 4;
		GameObject root;
		Hand_Share paint = Hand("paint_hand", out root);
		Host.Run(1.6f);
		Assert.Equal(Vector3.one, paint.scale_CTR.localScale);
		Assert.True(paint.hand.GetCurrentAnimatorStateInfo(0).IsName("Animation"));
		// Paint hands take their trail switching and their end from animation events, sent here as
		// messages. The hand itself does not move.
		root.SendMessage("StartTrailRender");
		Assert.True(paint.handPath.enabled);
		root.SendMessage("StopPaintTrailRender");
		Assert.False(paint.handPath.enabled);
		Host.Run(4f);
		Assert.Equal(Vector3.zero, paint.handMain.localPosition);
		root.SendMessage("HandAnimationEnd");
		Host.Run(1.4f);
		GoneAfter(root, 0.2f);
	}

	[Fact]
	public void ACementDragHintSweepsAndIsRemovedWhenToldOrInStateZero () {
		CameraOverView.cameraState = 5;
		GameObject root, other;
		Hand_Share cement = Hand("cement_hand_drag", out root);
		Hand("cement_hand_tap", out other);
		// A long destroyTime keeps the hand alive, so the DestryThis message ends it rather than
		// the timer.
		cement.destroyTime = 20f;
		Host.Run(4.62f);
		// After 4.62 s the sweep has ended on handTarget2, not handTarget.
		Assert.Equal(cement.handTarget2.position, cement.handMain.position);
		root.SendMessage("DestryThis");
		// DestryThis turns emission off at once, before the object is gone.
		Assert.False(cement.tapParticle.enableEmission);
		Host.Run(0.9f);
		GoneAfter(root, 0.2f);
		// Back in state 0, the other cement hand is removed within one frame.
		CameraOverView.cameraState = 0;
		Host.Frame();
		Assert.True(other == null);
	}

	[Fact]
	public void TheTutorialHandRunsItsTimelineInItsSceneAndGoesOnAPress () {
		GameObject prefab = Host.Prefab("tutorial");
		// The prefab is configured before Instantiate, so every copy carries sceneState 2 and the
		// same hand parts.
		Script<UI_Tutorial>(prefab, t => {
			t.sceneState = 2; t.time = 0.5f; t.fadeOutTime = 2.8f;
			t.handMain = Make("main", Vector3.zero, prefab.transform);
			t.handMesh = Make("mesh", Vector3.zero, prefab.transform);
			t.handMesh.AddComponent<Renderer>().material = new Material { name = "H03_Hand_001" };
			t.handAn = prefab.AddComponent<Animator>();
			t.handStarPosition = Make("from", new Vector3(-1, 0, 0)).transform;
			t.EndPosition = Make("to", new Vector3(3, 1, 0)).transform;
			t.moveStateMat = new Material { name = "move" }; t.endStateMat = new Material { name = "stop" };
			t.TrailRenderOBJ = Make("trail", Vector3.zero, prefab.transform);
			t.TrailRenderOBJ.SetActive(false);
		});
		UI_Tutorial tutorial = ((GameObject)Object.Instantiate(prefab)).GetComponent<UI_Tutorial>();
		// The first second runs in state 1, which is not the hand's sceneState; the timings below
		// count from the switch to state 2.
		CameraOverView.cameraState = 1;
		Host.Run(1f);
		CameraOverView.cameraState = 2;
		Host.Run(1.72f);
		Assert.Equal(new Vector3(-1, 0, 0), tutorial.handMain.transform.position);
		Host.Run(0.2f);
		Assert.True(tutorial.TrailRenderOBJ.activeSelf);
		// Just after the hand leaves its start point, the trail turns on and the mesh takes
		// moveStateMat.
		Assert.Equal("move", tutorial.handMesh.renderer.material.name);
		Host.Run(0.4f);
		Assert.True(tutorial.handAn.GetCurrentAnimatorStateInfo(0).IsName("Start"));
		Host.Run(2f);
		// At 4.32 s after the switch the hand is at EndPosition. It shows endStateMat 0.3 s later
		// and is gone within 0.7 s more.
		Assert.Equal(new Vector3(3, 1, 0), tutorial.handMain.transform.position);
		Host.Run(0.3f);
		Assert.Equal("stop", tutorial.handMesh.renderer.material.name);
		Host.Run(0.6f);
		GoneAfter(tutorial, 0.1f);

		// A press in the move phase fades this hand alone: the next copy moves fully seen.
		tutorial = ((GameObject)Object.Instantiate(prefab)).GetComponent<UI_Tutorial>();
		Host.Run(2.1f);
		Host.Hold(true);
		Host.Run(0.1f);
		GoneAfter(tutorial, 0.15f);
		Host.Hold(false);
		tutorial = ((GameObject)Object.Instantiate(prefab)).GetComponent<UI_Tutorial>();
		Host.Run(2.1f);
		Assert.Equal("move", tutorial.handMesh.renderer.material.name);
		Assert.Equal(1f, tutorial.handMesh.renderer.material.color.a);
	}
}
