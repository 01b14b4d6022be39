using System.Linq;
using UnityEngine;
using Xunit;

public class UnloadTests : SceneTest {
	P_UnloadControl unload;
	Transform target, claw, assetsPos, truck;
	Transform[] loads = new Transform[6], slots = new Transform[8];
	Collider wall1, wall2, wall3, truckTap;
	Animator builder;
	Renderer[] stars = new Renderer[3];

	public UnloadTests () {
		CameraOverView.cameraState = 7;
		MainCamera();
		GameObject starRoot = new GameObject("StarRoot");
		starRoot.AddComponent<AudioSource>();
		starRoot.AddComponent<UI_Star>();
		for (int i = 0; i < 3; i++) {
			stars[i] = new GameObject("star" + i).AddComponent<Renderer>();
		}
		Script<UI_UpdateStar>(starRoot, s => s.star = stars);
		new GameObject("CameraObject").AddComponent<A_Award>();
		Transform home = Make("targetHome", new Vector3(0, 4, 0)).transform;
		target = Make("target", home.position, home).transform;
		target.rotation = Quaternion.Euler(90, 0, 0);
		// The claw hangs a unit under the target, its box reaching most of the way up, so a short
		// tap on the claw still hits it while the target follows the finger.
		claw = Box("ClawRoot", new Vector3(0, 3, 0), new Vector3(0.6f, 1.6f, 0.6f), 21, target).transform;
		assetsPos = Make("assetsPos", new Vector3(0, 2.5f, 0), claw).transform;
		GameObject mover = Make("truckMover", new Vector3(3, 0, 0));
		truck = Make("truck", new Vector3(3, 0, 0), mover.transform).transform;
		truckTap = Box("truckTap", new Vector3(3.5f, -2, 0), new Vector3(4, 1, 1), 22, truck).collider;
		truckTap.tag = "UnloadTap";
		Box("UnLoadWall01", Vector3.zero, new Vector3(14, 10, 0));
		Transform[] onTruck = new Transform[6], above = new Transform[8];
		for (int i = 0; i < 6; i++) {
			loads[i] = Make("load" + i, new Vector3(2 + 0.6f * i, 0.5f, 0), truck).transform;
			onTruck[i] = Make("aboveLoad" + i, new Vector3(2 + 0.6f * i, 4, 0)).transform;
		}
		for (int i = 0; i < 8; i++) {
			slots[i] = Make("slot" + i, new Vector3(-5 + i * 0.5f, 0.3f, 0)).transform;
			above[i] = Make("aboveSlot" + i, new Vector3(-5 + i * 0.5f, 4, 0)).transform;
		}
		GameObject pathBack = new GameObject("pathback2");
		Script<LeanTweenPath>(pathBack, p => p.vec3 = new[] { new Vector3(9, 0, 0), new Vector3(6, 0, 0), new Vector3(3, 0, 0) });
		builder = new GameObject("littleBuilder").AddComponent<Animator>();
		wall1 = Box("wall1", new Vector3(0, -40, 0), Vector3.one, 30).collider;
		wall2 = Box("wall2", new Vector3(0, -41, 0), Vector3.one, 30).collider;
		wall3 = Box("wall3", new Vector3(0, -42, 0), Vector3.one, 30).collider;
		unload = Script<P_UnloadControl>(new GameObject("unload"), u => {
			u.littleBuilderAn = builder; u.target = target; u.claw = claw; u.assetsPos = assetsPos;
			u.clawLeft = Make("clawLeft", claw.position, claw).transform; u.clawRight = Make("clawRight", claw.position, claw).transform;
			u.clawRotation = new GameObject("clawRotation").transform;
			u.mainJoint = new GameObject("mainJoint").transform; u.arm02 = new GameObject("arm02").transform; u.arm03 = new GameObject("arm03").transform;
			u.arm03POS = u.arm02LookVector = u.startPos = u.mainArmLook1 = u.mainArmLook2 = Make("armPoint", new Vector3(0, 6, 0)).transform;
			u.arm04 = Make("arm04", Vector3.zero, u.arm03).transform; u.armEnd = Make("armEnd", Vector3.zero, u.arm04).transform;
			u.assets = loads; u.assetsPosOnTruck = onTruck; u.assetsPosOnGround = slots; u.targetPosOnGround = above;
			u.wall1 = wall1.transform; u.wall2 = wall2.transform; u.wall3 = wall3.transform;
			u.layerClaw = 1 << 21; u.layerTruck = 1 << 22; u.tapCollider = new[] { truckTap };
			u.truckHeadCollider = Box("truckHead", new Vector3(0, -43, 0), Vector3.one, 30).collider;
			u.pathback2 = pathBack.GetComponent<LeanTweenPath>(); u.moveobj = mover; u.truckchild = truck.gameObject;
		});
		Script<P_Unload_Claw>(claw.gameObject, c => { c.posOnGround = slots; c.reach = 0.6f; });
	}

	/// <summary>Taps the claw where it hangs now.</summary>
	void TapClaw () { Tap(claw.position); }

	[Fact]
	public void TheTruckReversesInAndOnlyThenTakesTouches () {
		Assert.True(P_UnloadControl.truckIsMovingBack);
		Assert.True(wall1.enabled && !wall2.enabled && !wall3.enabled);
		Assert.False(truckTap.enabled);
		Host.Frame();
		TapClaw();
		Host.Run(1f);
		Assert.Equal(truck, loads[0].parent);
		Assert.InRange(truck.parent.position.x, 3.5f, 8.5f);
		Until(() => !P_UnloadControl.truckIsMovingBack, 4.5f, "truck in");
		Assert.Equal(new Vector3(3, 0, 0), truck.parent.position);
		Host.Run(2.1f);
		Assert.True(builder.GetCurrentAnimatorStateInfo(0).IsName("GetOff"));
		TapClaw();
		Until(() => loads[0].parent == assetsPos, 5, "first load fetched");
	}

	/// <summary>Taps the claw to fetch the next load and taps it again to set it down.</summary>
	void FetchAndSet (int i) {
		TapClaw();
		Until(() => loads[i].parent == assetsPos, 6, "load " + i + " fetched");
		Host.Run(1.5f);
		TapClaw();
		Until(() => loads[i].parent == unload.transform, 6, "load " + i + " set");
		Assert.Equal(slots[i].position, loads[i].position);
		Host.Run(1.5f);
	}

	[Fact]
	public void SixLoadsGoToTheGroundSlotsForStarsWallsAndTheFinish () {
		Host.Run(4.1f);
		FetchAndSet(0);
		Assert.True(wall1.enabled && !wall2.enabled);
		FetchAndSet(1);
		Assert.True(!wall1.enabled && wall2.enabled && !wall3.enabled);
		Assert.Equal(1, UI_Star.starCountUnload);
		Assert.True(stars[0].enabled && !stars[1].enabled);
		FetchAndSet(2);
		FetchAndSet(3);
		Assert.True(!wall2.enabled && wall3.enabled);
		Assert.Equal(2, UI_Star.starCountUnload);
		FetchAndSet(4);
		Assert.False(PlayerPrefs.HasKey("FinishUnloadScene"));
		TapClaw();
		Until(() => loads[5].parent == assetsPos, 6, "last load fetched");
		Host.Run(1.5f);
		TapClaw();
		Until(() => P_UnloadControl.truckIsMovingBack, 6, "last load set");
		Assert.Equal(slots[5].position, loads[5].position);
		Assert.Equal(3, UI_Star.starCountUnload);
		Assert.True(stars[2].enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("FinishUnloadScene"));
		Assert.False(wall1.enabled || wall2.enabled || wall3.enabled || truckTap.enabled);
		Assert.True(builder.GetCurrentAnimatorStateInfo(0).IsName("GetOn"));
		Host.Run(3.1f);
		Assert.Equal(Vector3.zero, target.localPosition);
	}

	/// <summary>Drags the claw over the truck, nearer load 1, and holds it there until that load is fetched.</summary>
	void FetchByDrag () {
		Host.Run(4.1f);
		// The target follows the pointer on the wall and takes the claw nearer load 1.
		Drag(claw.position, new Vector3(3.2f, 4.5f, 0), 20, false);
		Host.Run(3f);
		Host.Hold(false);
		Host.Frame();
		Until(() => loads[1].parent == assetsPos, 6, "load 1 fetched");
		Host.Run(1.5f);
	}

	[Fact]
	public void AClawDragReleasedOverTheWallFetchesTheNearerLoadAndATruckTapSetsIt () {
		FetchByDrag();
		Assert.Equal(truck, loads[0].parent);
		Tap(new Vector3(2, -2, 0));
		Until(() => loads[1].parent == unload.transform, 8, "load 1 set");
		// After a drag's release the slot nearest the claw is taken, not the first free one.
		Assert.Equal(slots[7].position, loads[1].position);
	}

	[Fact]
	public void AClawReleasedOverASlotAfterAShortPauseSetsTheLoadThereOnce () {
		FetchByDrag();
		// Held still 0.4 s, less than delaytime: the release sets the load and cancels the
		// AutoAction that holding still asked for, which would send it on to a neighbour.
		Drag(claw.position, new Vector3(-3, 4.5f, 0), 20, false);
		Host.Run(0.4f);
		Host.Hold(false);
		Host.Frame();
		Until(() => loads[1].parent == unload.transform, 4, "load 1 set");
		Host.Run(1f);
		Assert.Equal(slots[4].position, loads[1].position);
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, 8).Where(i => !P_UnloadControl.onGroundPos[i]));
	}

	/// <summary>Fetches the next load by a truck tap and holds the claw still over a ground point until it is set.</summary>
	void HoldOver (Vector3 point, int i) {
		Tap(new Vector3(2, -2, 0));
		Until(() => loads[i].parent == assetsPos, 6, "load " + i + " fetched");
		Host.Run(1.5f);
		Drag(claw.position, point, 20, false);
		Until(() => loads[i].parent == unload.transform, 8, "load " + i + " set");
		Host.Hold(false);
		Host.Frame();
	}

	[Fact]
	public void AClawHeldOverAFreeSlotSetsTheLoadThereAndOverATakenOneOnTheNearestFree () {
		Host.Run(4.1f);
		// Nothing in the scripts opens the truck's tap collider after the truck is in; the
		// builder's animation did, so the test does.
		unload.SendMessage("OpenTapCollider");
		// Coming from the truck, the claw passes slots 7 to 5 before it is over slot 4.
		HoldOver(new Vector3(-3, 4.5f, 0), 0);
		Assert.Equal(slots[4].position, loads[0].position);
		HoldOver(new Vector3(-3.1f, 4.5f, 0), 1);
		Assert.Equal(slots[3].position, loads[1].position);
		Assert.Equal(1, UI_Star.starCountUnload);
		Assert.True(!wall1.enabled && wall2.enabled && stars[0].enabled);
	}

	[Fact]
	public void RopeHangsStraightDownAndHydraulicsLookAtTheirTarget () {
		Transform rope = Make("rope", new Vector3(1, 5, 2)).transform, start = Make("start", new Vector3(3, 7, -1)).transform;
		Transform end = Make("end", new Vector3(0, 1, 0)).transform;
		Script<P_UnloadLookAt>(rope.gameObject, l => { l.ropeStart = start; l.ropeEnd = end; });
		// Away from the origin, so the up direction comes from where lookVector is beside the piston.
		Transform piston = Make("piston", new Vector3(0, 4, 0)).transform, aim = Make("aim", new Vector3(0, 4, 5)).transform;
		Script<P_HydraulicsLookAt>(piston.gameObject, h => { h.target = aim; h.lookVector = Make("up", new Vector3(1, 4, 0)).transform; });
		Transform plain = Make("plain", Vector3.zero).transform;
		Script<P_HydraulicsLookAt>(plain.gameObject, h => h.target = Make("aim2", new Vector3(5, 0, 0)).transform);
		Host.Frames(2);
		Assert.True(Vector3.Distance(rope.rotation * Vector3.forward, new Vector3(0, -1, 0)) < 1e-4f);
		Assert.Equal(new Vector3(3, 1, -1), end.position);
		Assert.True(Vector3.Distance(piston.rotation * Vector3.forward, Vector3.forward) < 1e-4f);
		Assert.True(Vector3.Distance(piston.rotation * Vector3.up, Vector3.right) < 1e-4f);
		Assert.True(Vector3.Distance(plain.rotation * Vector3.forward, Vector3.right) < 1e-4f);
		Assert.True(Vector3.Distance(plain.rotation * Vector3.up, Vector3.up) < 1e-4f);
	}
}
