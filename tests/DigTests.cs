/*
 * Builds a digger scene with two trucks, tap boxes on layers 8 and 9, a rubble prefab of seven
 * stones and eight preset dig spots. It wires these into C_Dig_Animation, TruckMove,
 * C_Dig_BrokenPipe and the star scripts. Each test then drives the scene by holding or tapping at
 * world points and asserts on the static flags those scripts share. The constructor resets those
 * statics and does all the wiring, so a test only moves the pointer and runs time. DigAndDrop is
 * the single hold-driven cycle that the star test repeats.
 */
using UnityEngine;
using Xunit;

public class DigTests : SceneTest {
	/// <summary>
	/// This is a unit quaternion (0.6² + 0.8² = 1) that turns about -y by 2·acos 0.8, about 73.7°.
	/// Both mainJoint's local rotation and dropRotate start with it.
	/// </summary>
	static readonly Quaternion overTruck = new Quaternion(0, -0.6f, 0, 0.8f);
	/// <summary>
	/// tapDigger matches the diggerTap box on layer 9 (layerTapDigger). truckAt matches truckA on
	/// layer 8 (truckMusk and layerTapTruck).
	/// </summary>
	static readonly Vector3 neutral = new Vector3(-5, 4, 0), truckAt = new Vector3(4, -2, 0), tapDigger = new Vector3(-2, 3, 0);
	C_Dig_Animation dig;
	GameObject target, mainJoint, truckA, shovel, digPoint;
	Transform[] spots = new Transform[8];
	ParticleEmitter water;
	Animator repair;
	AudioSource pipeSound;
	AudioClip waterLoop = new AudioClip();

	public DigTests () {
		CameraOverView.cameraState = 2;
		UI_Star.starCountDig = 0;
		C_Dig_Pipe.hitTimes = 0;
		C_Dig_Animation.dropEnable = true;
		C_Dig_Animation.moveing = false;
		TruckMove.isgoing = TruckMove.isback = TruckMove.backing = TruckMove.istruckrun = false;
		MainCamera();
		GameObject digger = new GameObject("C02a_Digger_01");
		GameObject pivot = Make("mainJointParent", Vector3.zero, digger.transform);
		mainJoint = Make("mainJoint", Vector3.zero, digger.transform);
		mainJoint.transform.localRotation = overTruck;
		target = Make("diggerTarget", new Vector3(0, 2, 0), digger.transform);
		digPoint = Make("C02a_Digger_01:ArmAnimation_Pit", new Vector3(-2, -1, 0));
		truckA = Box("truckA", truckAt, new Vector3(2, 1, 1), 8);
		Make("bedA", truckAt, truckA.transform);
		Animator inTruckA = truckA.AddComponent<Animator>();
		Script<TruckMove>(truckA, t => { t.awayPosition = Make("away", new Vector3(20, -2, 0)).transform; t.moveTime = 1f; });
		GameObject truckB = Box("truckB", new Vector3(8, -2, 0), new Vector3(2, 1, 1), 8);
		Make("bedB", truckB.transform.position, truckB.transform);
		Box("diggerTap", tapDigger, new Vector3(2, 1, 1), 9);
		GameObject rubble = Host.Prefab("rubble");
		for (int i = 0; i < 7; i++) {
			// The stones start without gravity. The first test expects the seventh stone,
			// GetChild(6), to have gravity once the dirt lands in the truck.
			Box("stone" + i, Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), 20, rubble.transform).AddComponent<Rigidbody>().useGravity = false;
		}
		for (int i = 0; i < 8; i++) {
			// The spots run from x -3 to 0.5 in steps of 0.5. The first four are the A positions
			// used with truckA, and the last four are the B positions.
			spots[i] = Make("spot" + i, new Vector3(-3 + 0.5f * i, -0.5f, 0)).transform;
		}
		shovel = new GameObject("shovelJoint");
		shovel.AddComponent<Animation>();
		water = new GameObject("water").AddComponent<ParticleEmitter>();
		repair = new GameObject("repair").AddComponent<Animator>();
		GameObject pipe = new GameObject("BrokenPipeAudiaoObject");
		Script<C_Dig_BrokenPipe>(pipe, p => { p.brokenPipeAudioSource = pipeSound = pipe.GetComponent<AudioSource>(); p.waterLoop = waterLoop; });
		GameObject stars = new GameObject("StarRoot");
		stars.AddComponent<AudioSource>();
		stars.AddComponent<UI_Star>();
		Script<UI_UpdateStar>(stars, s => s.star = new[] { stars.AddComponent<Renderer>(), new GameObject("s2").AddComponent<Renderer>(), new GameObject("s3").AddComponent<Renderer>() });
		Script<UI_Hand_Control01>(new GameObject("H_UI"), h => h.timecount = 1000);
		GameObject arm = new GameObject("digAnimation");
		arm.AddComponent<Animation>();
		dig = Script<C_Dig_Animation>(arm, d => {
			// One object stands in for the smoke, slope and audio fields at once.
			d.partical_smoke = d.slope = d.diggerAudiao = new GameObject("effects");
			d.diggerTargetParent = target; d.digger = digger; d.mainJoint = mainJoint; d.mainJointParent = pivot;
			d.autoDigPosition1A = spots[0]; d.autoDigPosition2A = spots[1]; d.autoDigPosition3A = spots[2]; d.autoDigPosition4A = spots[3];
			d.autoDigPosition1B = spots[4]; d.autoDigPosition2B = spots[5]; d.autoDigPosition3B = spots[6]; d.autoDigPosition4B = spots[7];
			d.digAnimationPoint = digPoint; d.digTrigger = Make("digTrigger", new Vector3(0, 1, 0));
			d.ArmAnimation_PitPosition = Make("pit", digPoint.transform.position);
			d.ArmAnimation_TruckPosition = Make("truckPosition", new Vector3(3, 2, 0));
			d.ArmAnimation_TruckPosition1 = d.ArmAnimation_TruckPosition.transform;
			d.ArmAnimation_TruckPosition2 = Make("truckPosition2", new Vector3(3.5f, 2, 0)).transform;
			d.dropAnimationPoint = Make("C02a_Digger_01:ArmAnimatiom_Truck", new Vector3(3.5f, 2, 0));
			d.ArmAnimation_Scale = new GameObject("scale");
			// Both dirt walls sit far below the scene. The dig test checks that filling the shovel
			// enables the full wall's collider and disables the empty one's.
			d.wallFullDirt = Box("wallFullDirt", new Vector3(0, -50, 0), Vector3.one, 20);
			d.wallEmptyDirt = Box("wallEmptyDirt", new Vector3(0, -60, 0), Vector3.one, 20);
			d.truckMusk = 1 << 8; d.layerTapTruck = 1 << 8; d.layerTapDigger = 1 << 9;
			d.littleBuilderInDigger = arm.AddComponent<Animator>();
			d.shovelJoint = shovel; d.shovelGeo = Colour("shovelGeo", Color.white);
			d.truck = truckA; d.truckA = truckA; d.truckB = truckB;
			d.rubblePrefab = rubble; d.rubbleInstancePos = shovel.transform;
			d.water = water; d.repairLittleBuilder = repair; d.littleBuilderInTruckA = inTruckA; d.littleBuilderInTruckB = truckB.AddComponent<Animator>();
			d.patch = new GameObject("patch"); d.center = new GameObject("center");
			d.mainJointRotate = Make("emptyWallSide", Vector3.zero).transform;
			d.dropRotate = Make("dropSide", Vector3.zero).transform;
			d.dropRotate.rotation = overTruck;
		});
	}

	/// <summary>Holds with the arm's target below the dig trigger until the shovel is full, then
	/// holds over the truck until the dirt is dropped, and waits for the drop to be counted.</summary>
	void DigAndDrop () {
		// The target is placed at y 0, below the dig trigger at y 1. mainJoint is turned back over
		// the truck before each cycle.
		target.transform.position = new Vector3(-1, 0, 0);
		mainJoint.transform.localRotation = overTruck;
		Host.mousePosition = ScreenPoint(neutral);
		Host.Hold(true);
		Until(() => C_Dig_Animation.shovelFull, 6, "shovel full");
		Host.mousePosition = ScreenPoint(truckAt);
		Until(() => !C_Dig_Animation.shovelFull, 3, "dirt dropped");
		Host.mousePosition = ScreenPoint(neutral);
		Host.Hold(false);
		// This waits after release so the drop is counted before the next cycle.
		Host.Run(2.2f);
	}

	[Fact]
	public void HoldingDigsAndHoldingOverTheTruckDropsIntoIt () {
		target.transform.position = new Vector3(-1, 0, 0);
		Host.mousePosition = ScreenPoint(neutral);
		Host.Hold(true);
		Until(() => dig.animation.IsPlaying("dig"), 2, "dig animation");
		// During the dig, the arm's target is reparented under the pit's animation point.
		Assert.Equal(digPoint.transform, target.transform.parent);
		Host.Run(1f);
		// The cloned rubble is parented under the shovel, which is rubbleInstancePos. After the
		// drop it is expected under bedA, truckA's first child, tagged RubbleInTruck.
		GameObject dirt = GameObject.Find("rubble(Clone)");
		Assert.Equal(shovel.transform, dirt.transform.parent);
		Assert.False(C_Dig_Animation.shovelFull);
		Host.Run(1.7f);
		// The shovel is not full 1 s into the dig but is full by 2.7 s.
		Assert.True(C_Dig_Animation.shovelFull);
		Assert.True(dig.wallFullDirt.collider.enabled && !dig.wallEmptyDirt.collider.enabled);

		Host.mousePosition = ScreenPoint(truckAt);
		Until(() => dig.animation.IsPlaying("drop dirt on truck"), 2, "drop");
		Assert.False(C_Dig_Animation.shovelFull);
		Host.Run(0.6f);
		Assert.Equal(truckA.transform.GetChild(0), dirt.transform.parent);
		Assert.Equal("RubbleInTruck", dirt.tag);
		Assert.True(dirt.transform.GetChild(6).rigidbody.useGravity);
	}

	[Fact]
	public void TapsDigAtThePresetSpotsAndATapWithDirtDropsInTheTruck () {
		for (int i = 0; i < 2; i++) {
			target.transform.position = new Vector3(0, 2, 0);
			Tap(tapDigger);
			// Each tap with an empty shovel is expected to move the target to the next A spot:
			// spot 0 first, then spot 1.
			Until(() => target.transform.position == spots[i].position, 3, "at spot " + i);
			Host.Frame();
			Until(() => dig.animation.IsPlaying("dig"), 1, "digging at spot " + i);
			Until(() => C_Dig_Animation.shovelFull && !C_Dig_Animation.moveing, 4, "shovel full");
			Tap(tapDigger);
			Until(() => !C_Dig_Animation.shovelFull, 6, "dirt dropped");
			Assert.True(dig.animation.IsPlaying("drop dirt on truck"));
			Host.Run(5.1f);
		}
		// Two drops do not send the truck. Tapping the truck itself disables dropping within 0.22
		// s and starts it within a further 2.5 s.
		Assert.False(TruckMove.isgoing);
		Tap(truckAt);
		Host.Run(0.22f);
		Assert.False(C_Dig_Animation.dropEnable);
		Until(() => TruckMove.isgoing, 2.5f, "truck leaves");
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DigsGiveStarsAndTheFourthDropSendsTheTruckAwayAndBack (bool awardCamera) {
		if (awardCamera) {
			new GameObject("CameraObject").AddComponent<A_Award>();
		}
		for (int i = 1; i <= 7; i++) {
			DigAndDrop();
			// Worked example: drop 1 gives 0 stars, drops 2 to 4 give 1, drops 5 and 6 give 2, and
			// drop 7 gives 3.
			Assert.Equal(i < 2 ? 0 : i < 5 ? 1 : i < 7 ? 2 : 3, UI_Star.starCountDig);
			// After the fourth drop, dropping stays disabled until the truck has left and returned
			// to truckAt.
			if (i == 4) {
				Assert.False(C_Dig_Animation.dropEnable);
				Until(() => TruckMove.istruckrun, 2.5f, "truck leaves");
				Until(() => C_Dig_Animation.dropEnable, 3, "truck back");
				Assert.False(TruckMove.isgoing);
				Assert.Equal(truckAt, truckA.transform.position);
			}
			Host.Run(2f);
		}
		// FinishDigScene is expected to be set only when an A_Award object named CameraObject
		// exists.
		Assert.Equal(awardCamera ? 1 : 0, PlayerPrefs.GetInt("FinishDigScene"));
	}

	[Fact]
	public void TheFourthPipeHitFloodsUntilTheWorkerRepairs () {
		C_Dig_Pipe.hitTimes = 3;
		Host.Frame();
		// Three hits give no water. At four hits, a single frame is expected to start the water,
		// the loop sound and the Surprised flag.
		Assert.False(water.emit);
		C_Dig_Pipe.hitTimes = 4;
		Host.Frame();
		Assert.True(water.emit && pipeSound.isPlaying);
		Assert.Equal(waterLoop, pipeSound.clip);
		Assert.True(repair.GetBool("Surprised"));
		Host.Run(0.2f);
		Assert.False(repair.GetBool("Surprised"));
		// maxEnergy is compared to four decimal places.
		Assert.Equal(2f, water.maxEnergy, 4);

		// Repair is raised for one frame only, which is expected to reset the hit count to 0.
		repair.SetBool("Repair", true);
		Host.Frame();
		repair.SetBool("Repair", false);
		Assert.Equal(0, C_Dig_Pipe.hitTimes);
		// The water keeps flowing for about 6 s after the repair: it is still on at 5.9 s and off
		// by 6.1 s, when the clip is cleared and the patch is shown.
		Host.Run(5.9f);
		Assert.True(water.emit);
		Host.Run(0.2f);
		Assert.False(water.emit);
		Assert.Null(pipeSound.clip);
		Assert.True(dig.patch.activeSelf);
	}
}
