/*
 * Tests two menu flows driven by simulated taps and drags. The first is the rate prompt run by
 * Gating, which is built from the app/ENGLISH resource. The second is the Credits screen, which
 * flies the main camera to a screen object, scrolls a spawned credits list and flies back. Seen()
 * is compared before and after an action to check which calls reached the host's record, such as
 * _Rate.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	/// <summary>A blank rate prompt as its prefab was laid out: the third child holds cancel, the
	/// new text, the rate button and the intro text.</summary>
	static void AddPrompt () {
		GameObject prompt = Host.Prefab("ENGLISH");
		Make("back", Vector3.zero, prompt.transform);
		Make("frame", Vector3.zero, prompt.transform);
		Transform panel = Make("panel", Vector3.zero, prompt.transform).transform;
		Make("cancel", new Vector3(-3, -2, 0), panel);
		Make("text_new", Vector3.zero, panel);
		Make("rate", new Vector3(3, -2, 0), panel);
		Make("text_intro", Vector3.zero, panel);
		// Registered under app/ENGLISH, the path the prompt has to be found under.
		Host.AddResource("app/ENGLISH", prompt);
	}

	static Gating Prompt (GameObject entercollider) {
		Gating gating = Script<Gating>(new GameObject("gating"), g => { g.root = new GameObject("root").transform; g.entercollider = entercollider; });
		// Delay is sent before FindBtn; after both, the prompt copy is gating.rate under root.
		gating.SendMessage("Delay");
		gating.SendMessage("FindBtn");
		return gating;
	}

	[Fact]
	public void TheRatePromptSwapsItsTextOnRateAndClosesOnASwipeCancelOrReply () {
		MainCamera();
		AddPrompt();
		GameObject enter = new GameObject("entercollider");
		enter.SetActive(false);
		Gating gating = Prompt(enter);
		Assert.Equal(gating.root, gating.rate.transform.parent);
		Transform panel = gating.rate.transform.GetChild(2);
		Assert.False(panel.GetChild(1).gameObject.activeSelf);
		// The buttons newrate and newcancel, each with a box collider, appear between 0.9 and 1.1
		// s.
		Host.Run(0.9f);
		Assert.Null(GameObject.Find("newrate"));
		Host.Run(0.2f);
		Assert.NotNull(GameObject.Find("newrate").GetComponent<BoxCollider>());
		Assert.NotNull(GameObject.Find("newcancel").GetComponent<BoxCollider>());

		// Tapping the rate button's spot removes newrate and the intro text and shows the new
		// text.
		Tap(new Vector3(3, -2, 0));
		Assert.Null(GameObject.Find("newrate"));
		Assert.Null(GameObject.Find("text_intro"));
		Assert.True(panel.GetChild(0).gameObject.activeSelf && GameObject.Find("text_new") != null);
		string before = Seen();
		Tap(new Vector3(0, 4, 0));
		// A 40-frame drag over 1.5 units leaves the record unchanged. The same path in 5 frames
		// closes the prompt after 1 s and records _Rate.
		Drag(new Vector3(0, 3, 0), new Vector3(0.1f, 1.5f, 0), 40);
		Assert.Equal(before, Seen());
		Drag(new Vector3(0, 3, 0), new Vector3(0.1f, 1.5f, 0), 5);
		Assert.True(gating.rate != null);
		Host.Run(1f);
		Assert.Equal(before + "_Rate ", Seen());
		Assert.True(gating.rate == null);
		Assert.True(enter.activeSelf);

		// entercollider is switched off before each round, so its reactivation shows that this
		// prompt closed.
		enter.SetActive(false);
		gating = Prompt(enter);
		Host.Run(1.1f);
		Tap(new Vector3(-3, -2, 0));
		Assert.True(gating.rate == null && enter.activeSelf);

		enter.SetActive(false);
		gating = Prompt(enter);
		// The FromXcode message closes the prompt within a frame.
		gating.SendMessage("FromXcode");
		Host.Frame();
		Assert.True(gating.rate == null && enter.activeSelf);
	}

	[Fact]
	public void CreditsFlyTheCameraToTheScreenScrollWrapAndFlyBack () {
		// The camera sits under a rig at z -10, turned 180 degrees, and the fly-back is checked
		// against the rig's position.
		GameObject rig = Make("rig", new Vector3(0, 0, -10));
		GameObject cam = MainCamera();
		cam.transform.parent = rig.transform;
		cam.transform.localPosition = Vector3.zero;
		cam.transform.localEulerAngles = new Vector3(0, 180, 0);
		Transform screen = Make("tv", new Vector3(50, 0, -10)).transform;
		Transform start = Make("creditsStart", new Vector3(50, -3, 0)).transform, end = Make("creditsEnd", new Vector3(50, 3, 0)).transform;
		GameObject credits = Host.Prefab("creditsRoot");
		Box("LB_CREDITS_01", Vector3.zero, new Vector3(6, 4, 0), 0, credits.transform);
		Host.AddResource("creditsRoot", credits);
		GameObject rate = new GameObject("rate"), shelter = new GameObject("shelter");
		GameObject button = Box("btnCredits", new Vector3(0, 0, -40), Vector3.one);
		Box("L02_CreditsButton", new Vector3(0, 0, -20), Vector3.one);
		GameObject back = Box("Credits_BackButton", new Vector3(54, 4, 0), Vector3.one);
		back.AddComponent<Renderer>();
		Script<Credits>(new GameObject("credits"), c => {
			c.target = screen; c.cam = cam; c.shelter = shelter; c.rate = rate; c.btnCredits = button; c.overbtn = back;
			c.TargetStartPOS = start; c.targetEndPOS = end; c.targetParent = new GameObject("dragHandle").transform;
			c.backgroundCollider = Box("background", new Vector3(0, -50, 0), Vector3.one).collider;
		});
		Host.Frame();
		Assert.False(button.activeSelf);

		// Tapping L02_CreditsButton starts the camera's sound, hides rate and shelter and disables
		// btnCredits' collider.
		Tap(new Vector3(0, 0, -20));
		Assert.True(cam.audio.isPlaying);
		Assert.False(rate.activeSelf || shelter.activeSelf || button.collider.enabled);
		Host.Run(2f);
		// The camera reaches the screen in 2 s and the spawned credits start at creditsStart, then
		// rise about 0.15 units in the next second.
		Assert.Equal(screen.position, cam.transform.position);
		Transform scroll = GameObject.Find("creditsRoot(Clone)").transform;
		Assert.True(Vector3.Distance(start.position, scroll.position) < 0.01f);
		Host.Run(1f);
		Assert.InRange(scroll.position.y - start.position.y, 0.14f, 0.17f);

		// Dragging moves the credits with the pointer; the release flicks them on faster a while.
		float y = scroll.position.y;
		Drag(scroll.position, scroll.position + Vector3.up, 10);
		Assert.Equal(y + 1, scroll.position.y, 1);
		y = scroll.position.y;
		Host.Run(0.2f);
		Assert.True(scroll.position.y - y > 0.1f);
		// Past the end they come back at the start, and past the start at the end.
		Drag(scroll.position, scroll.position + Vector3.up * (end.position.y - scroll.position.y + 0.3f), 10, false);
		Assert.True(scroll.position.y < start.position.y + 1);
		Host.Hold(false);
		Host.Run(1f);
		Drag(scroll.position, scroll.position - Vector3.up * (scroll.position.y - start.position.y + 0.3f), 10, false);
		Assert.True(scroll.position.y > end.position.y - 1);
		Host.Hold(false);
		Host.Frame();

		// The back button removes the credits within 1 s and returns the camera to the rig 1 s
		// later. Shelter and the button's collider come back 0.6 s after that.
		Tap(new Vector3(54, 4, 0));
		Host.Run(1f);
		Assert.True(scroll == null);
		Host.Run(1f);
		Assert.Equal(rig.transform.position, cam.transform.position);
		Assert.False(shelter.activeSelf);
		Host.Run(0.6f);
		Assert.True(shelter.activeSelf && button.collider.enabled);
	}
}
