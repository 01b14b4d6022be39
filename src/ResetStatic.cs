/*
 * Puts shared static state back to fixed starting values when this object wakes, so flags,
 * counters and tuning values left by an earlier run of the scene do not carry into the next one.
 * Awake runs before any Start in the scene, so scripts that read these statics in Start see the
 * reset values. Scripts that also change them in Awake may run before or after this one.
 */
using UnityEngine;

public class ResetStatic : MonoBehaviour {
	void Awake () {
		A_ResetScene.destroyOldBricks = false;

		B01LittleBuilderTap.cementFlow = false;
		B01LittleBuilderTap.windkey = false;
		B_Brick_WindEffect.blowing = false;
		B_BrickPlayHelloAnimation.animationState = 0;
		C_Dig_Slop.dig = false;
		C_Dig_Pipe.hitTimes = 0;
		C_AudioControl.movingToEmptyWall = false;
		BusStop.busrun = false;
		Brick.touchWindButton = false;
		Brick.canTapWindButton = true;
		Brick.key = true;
		// The four wind values take the first of the figures noted beside them, and both speeds
		// restart at zero.
		B_BrickWindBag.wStart = 0.0f;//方向起始 0  铺砖1.1 灰槽1.26
		B_BrickWindBag.wEnd = 0.0f;//方向终止 0   铺砖1.29 灰槽1.48
		B_BrickWindBag.iStart = 0.74f;//风场起始 0.74    铺砖0.57 灰槽0.74
		B_BrickWindBag.iEnd = 0.94f;//风场终止 0.94    铺砖0.7 灰槽0.94
		B_BrickWindBag.bSpeed= 0.0f;
		B_BrickWindBag.iSpeed = 0.0f;
		
		C_Dig_Animation.shovelFull = false;
		C_Dig_Animation.dropEnable = true;
		CameraOverView.cameraInOverview = false;
		CameraOverView.camerafirstinto = false;
		CameraOverView.cameraState = 0;
		CameraOverView.rain = false;
		CementCubeMove.isScene = true;
		// Builds a new near-white Color rather than changing the existing one.
		ChangeShader.colors = new Color(0.98f, 0.98f, 0.98f);
		CraneControl.beamOnHook = false;
		CraneControl.autoWork = false;
		CraneControl.autoSetBeam = false;
		// A fresh array of seven entries, all false, replaces whatever array was held before.
		CraneControl.beamOnTarget = new bool[7];
		CraneControl.roofPartyOnHook = false;
		CraneControl.roofPartyAtTarget = false;
		F_Roof_PlasticCover.plasticTimes = 0;
		D_Cement_CementSlide.animated = false;
		D_Cement_CementSlide.loopStartTime = 0.4f;
		D_Cement_CementSlide.loopEndTime = 0.9f;
		D_Cement_CementSlide.loop = false;
		D_Cement_CementSlide.destroyKey = false;
		D_Cement_DropCement.cementDropState = false;
		D_Cement_LittleBuilderInCementPool.cementUnderFoot =false;
		D_Cement_SlideLookAt.stopMessageKey=false;
		D_Cement_SurfaceAnimation.WorkerEnable =false;
		D_Cement_TargetParentRotate.key=false;
		D_CementTargetRotate.cementFull=false;
		D_CementTruckLookAt.slideLookAtKey=false;
		F_Roof_Beam.beamInHightPosition = false;
		F_Roof_Beam.beamNearPosition= false;
		F_Roof_LittleBuilderOnGround.scriptEnable = true;
		// Counters restart at zero, so each run counts from the beginning.
		F_Roof_LittleBuilder.repairCount=0;
		F_Roof_LittleBuilder.setBeamOnWall=false;
		F_Roof_LittleBuilder.coverTimes=0;
		FlowController.cementSpeed=0.1f;
		TruckMove.isgoing = false;
		TruckMove.isback = false;
		TruckMove.backing = false;
		TruckMove.istruckrun = false;
		TruckControl.havecar1 = false;//卡车1 到达标志位
		TruckControl.havecar2 = false;//卡车2 到达标志位
		TruckControl.havecar3 = false;//卡车3 到达标志位
		TruckControl.havecar4 = false;//卡车4 到达标志位
		TouchLittleBuilderInCementPool.move = false;
		Rubble.sleep=false;
		Rubble.destroy = false;
		Rubble.removeCollider = false;
		SetBrick.touchBrick = false;
		SetBrick.touchCementPool = false;
		SetBrick.dropTime = 0.0f;
		SetBrick.brickAtHand = false;
		WindTrigger.windKey = false;
		WindTrigger.windBrowing = false;
		TouchLittleBuilderInCementPool.move = false;
		TruckMove.isgoing = false;
		TruckMove.isback = false;
		TruckMove.backing = false;
		TruckMove.istruckrun = false;
		UI_DiggerFingerSwipe.key=false;
	}
}
