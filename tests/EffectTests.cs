/*
 * Drives three effect scripts on the host's simulated clock and checks what they show at set
 * times. The first is a cement hint hand that scales in, taps and scales out. The second is a
 * shade material that fades from opaque black to clear. The third is a hotspot that fades while an
 * intro object stays pinned at its parent's origin. Each test builds its objects, advances time
 * with Host.Run or Host.Frame, then asserts.
 */
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest {
	[Fact]
	public void CementDrawHandScalesInTapsAndScalesOut () {
		GameObject hand = new GameObject("cement_hand_draw");
		GameObject scale = Make("scale_CTR", Vector3.zero, hand.transform);
		Renderer mesh = Make("mesh", Vector3.zero, scale.transform).AddComponent<Renderer>();
		Animator animator = scale.AddComponent<Animator>();
		ParticleSystem tap = hand.AddComponent<ParticleSystem>();
		Script<CementDrawHand>(hand, h => {
			h.hand = animator;
			h.handMesh = mesh;
			h.scale_CTR = scale.transform;
			h.tapPartical = tap;
			h.MoveScale = 2f;
		});
		// After 1 s the hand is still hidden at zero scale, and by 1.56 s it has reached MoveScale
		// on every axis, so the grow happens inside that window.
		Host.Run(1f);
		Assert.Equal(Vector3.zero, scale.transform.localScale);
		Assert.False(mesh.enabled);
		Host.Run(0.56f);
		Assert.Equal(new Vector3(2, 2, 2), scale.transform.localScale);
		Assert.True(mesh.enabled);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Animation"));
		Assert.False(tap.isPlaying);
		Host.Run(0.5f);
		Assert.True(tap.isPlaying);

		// ScaleOut arrives as a message, as an animation event would send it. The hand must then
		// be destroyed within 0.1 s after a further 0.46 s.
		hand.SendMessage("ScaleOut");
		Host.Run(0.46f);
		GoneAfter(hand, 0.1f);
	}

	[Fact]
	public void CameraLightFadesFromBlackInASecond () {
		GameObject shade = new GameObject("shade");
		Material material = shade.AddComponent<Renderer>().material;
		shade.AddComponent<ChangeCameraLight>();
		Assert.Equal(new Color(0, 0, 0, 1), material.color);
		Host.Run(0.5f);
		Assert.InRange(material.color.a, 0.01f, 0.99f);
		Host.Run(0.56f);
		Assert.Equal(new Color(0, 0, 0, 0), material.color);
	}

	[Fact]
	public void HotspotFadesToFaintAndIntroStaysAtItsParent () {
		GameObject spot = Colour("hotspot", Color.white);
		spot.AddComponent<UI_HotsPot>();
		GameObject intro = Make("intro", new Vector3(1, 2, 3), new GameObject("parent").transform);
		intro.AddComponent<I_INTRO_resetPosition>();
		Host.Frame();
		spot.SendMessage("FadeToDark");
		Host.Run(5f);
		Assert.True(spot.renderer.material.color.a > 0.097f);
		Host.Run(1.02f);
		Assert.Equal(0.097f, spot.renderer.material.color.a, 4);
		Assert.Equal(Vector3.zero, intro.transform.localPosition);
		intro.transform.localPosition = Vector3.one;
		Host.Frame();
		Assert.Equal(Vector3.zero, intro.transform.localPosition);
	}
}
