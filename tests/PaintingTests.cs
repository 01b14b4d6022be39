/*
 * Tests the painting scene's scripts. They cover the stroke painters for two builders and two
 * walls, a tool palette that sets colour and brush, painters driven by an object's position, and
 * the checkpoint counter that awards stars. The constructor sets camera state 4 and a main camera.
 * Each test lays out colliders at known positions, so a world point maps to a known texture pixel.
 * It then paints with simulated taps, drags or moves and reads the canvases back. Near accepts a
 * colour within 0.05 on every channel.
 */
using UnityEngine;
using Xunit;

public class PaintingTests : SceneTest {
	static readonly Color red = new Color(1, 0, 0, 1);

	public PaintingTests () {
		CameraOverView.cameraState = 4;
		MainCamera();
	}

	static bool Near (Color a, Color b) {
		return Mathf.Abs(a.r - b.r) < 0.05f && Mathf.Abs(a.g - b.g) < 0.05f && Mathf.Abs(a.b - b.b) < 0.05f && Mathf.Abs(a.a - b.a) < 0.05f;
	}

	/// <summary>A 32 px brush whose alpha is 1 only on the rows from low to high.</summary>
	static Texture2D Band (int low, int high) {
		Texture2D brush = new Texture2D(32, 32);
		for (int x = 0; x < 32; x++) {
			for (int y = low; y <= high; y++) {
				brush.SetPixel(x, y, Color.white);
			}
		}
		return brush;
	}

	[Fact]
	public void BuilderStrokesPaintTheirOwnBuilderAndEndOnRelease () {
		GameObject colour = Colour("colour", red);
		Texture2D canvasA = new Texture2D(512, 512), canvasB = new Texture2D(512, 512);
		Box("LittleBuilderA", new Vector3(-3, 0, 0), new Vector3(4, 8, 1));
		Box("LittleBuilderB", new Vector3(3, 0, 0), new Vector3(4, 8, 1));
		// The two painters share one colour object, but each paints its own canvas.
		Script<PaintBuilderA>(new GameObject("painterA"), p => { p.img = Brush(32); p.drawimg = canvasA; p.colorgm = colour; p._lm = -1; });
		Script<PaintBuilderB>(new GameObject("painterB"), p => { p.img = Brush(32); p.drawimg = canvasB; p.colorgm = colour; p._lm = -1; });
		Host.Frame();
		// Builder A spans x -5..-1, so x -4.5..-3.5 is u 0.125..0.375, pixels 64..192 on row 256.
		Drag(new Vector3(-4.5f, 0, 0), new Vector3(-3.5f, 0, 0), 20);
		// Builder A spans x -5..-1, so this drag covers u 0.75..0.85, pixels about 384..435. Pixel
		// 400 is therefore painted, while 300 between the strokes stays clear.
		Drag(new Vector3(-2f, 0, 0), new Vector3(-1.6f, 0, 0), 10);
		for (int x = 75; x <= 180; x += 15) {
			Assert.True(Near(canvasA.GetPixel(x, 256), red), "pixel " + x + " is " + canvasA.GetPixel(x, 256));
		}
		Assert.True(Near(canvasA.GetPixel(400, 256), red));
		Assert.Equal(Color.clear, canvasA.GetPixel(300, 256));
		Assert.Equal(Color.clear, canvasA.GetPixel(128, 300));
		// Strokes over builder A leave builder B's canvas untouched.
		Assert.Equal(Color.clear, canvasB.GetPixel(128, 256));

		// Builder B spans x 1..5, so x 1.5 is u 0.125, pixel 64. The vertical stroke from y -2 to
		// 2 covers rows 128..384, which include 256.
		Drag(new Vector3(1.5f, -2, 0), new Vector3(1.5f, 2, 0), 20);
		Assert.True(Near(canvasB.GetPixel(64, 256), red));
		Assert.Equal(Color.clear, canvasA.GetPixel(64, 300));

		// A tap without moving stamps one dab: (-3, 2) and (3, 2) are u 0.5, v 0.75.
		Tap(new Vector3(-3, 2, 0));
		Tap(new Vector3(3, 2, 0));
		Assert.NotEqual(Color.clear, canvasA.GetPixel(256, 384));
		Assert.NotEqual(Color.clear, canvasB.GetPixel(256, 384));
	}

	[Fact]
	public void BucketsAndToolsSetTheWallsColourAndBrush () {
		AudioSource click = Camera.main.audio;
		GameObject preview = Colour("colorgm2", Color.white), inUse = Colour("usecolorgm", Color.white);
		Texture2D canvasA = new Texture2D(512, 512), canvasB = new Texture2D(512, 512);
		// Brush 0 covers only rows 14..16 and brush 2 every row; each tool's stroke height shows
		// which one it uses.
		Texture2D[] brushes = { Band(14, 16), Brush(32), Band(0, 31) };
		Box("wall", new Vector3(-3.2f, 0, 0), new Vector3(6, 8, 0));
		Box("wall02", new Vector3(3.2f, 0, 0), new Vector3(6, 8, 0));
		GameObject paint = new GameObject("e_paint");
		Script<PaintWallA>(paint, p => { p.img = brushes; p.drawimg = canvasA; p.colorgm = preview; p._lm = 1; });
		Script<PaintWallB>(paint, p => { p.img = brushes; p.drawimg = canvasB; p.colorgm = preview; p._lm = 1; });
		Box("E12_ColorBuckets_New3", new Vector3(-5.5f, 4.6f, 0), new Vector3(0.5f, 0.5f, 0.5f), 9);
		Box("E16_PaintTools_PaintBrush", new Vector3(-4f, 4.6f, 0), new Vector3(0.5f, 0.5f, 0.5f), 9);
		Box("E16_PaintTools_Spray", new Vector3(-3f, 4.6f, 0), new Vector3(0.5f, 0.5f, 0.5f), 9);
		Animator brush = new GameObject("brush").AddComponent<Animator>(), rolls = new GameObject("rolls").AddComponent<Animator>(), spray = new GameObject("spray").AddComponent<Animator>();
		AudioSource bucketSound = new GameObject("bucket").AddComponent<AudioSource>();
		Script<Paint_ChangeColor>(new GameObject("tools"), p => {
			p._lm = 1 << 9; p.colorgm2 = preview; p.usecolorgm = inUse; p.e_paint = paint;
			p.brushbrush = brush; p.brushrolls = rolls; p.brushspray = spray; p.bucketAu = bucketSound;
		});
		Host.Frame();
		// The first bucket's colour, given as 0..255 channels scaled to 0..1.
		Color blue = new Color(86 / 255f, 97 / 255f, 232 / 255f);

		// The bucket tap sets both the preview and the in-use colour and plays the bucket sound,
		// not the camera's click.
		Tap(new Vector3(-5.5f, 4.6f, 0));
		Assert.True(bucketSound.isPlaying);
		Assert.Equal(blue, preview.renderer.material.color);
		Assert.Equal(blue, inUse.renderer.material.color);
		Assert.False(click.isPlaying);

		Tap(new Vector3(-4f, 4.6f, 0));
		Assert.True(click.isPlaying);
		// Choosing the brush tool sets ToBig on it and ToSmall on the other two animators. The
		// stroke that follows clears all three flags.
		Assert.True(brush.GetBool("ToBig") && rolls.GetBool("ToSmall") && spray.GetBool("ToSmall"));
		// Each wall's face spans 6 units: x -5.6..-1.6 and 0.8..4.8 are u 0.12..0.78, row 256.
		Drag(new Vector3(-5.6f, 0, 0), new Vector3(4.8f, 0, 0), 60);
		Assert.False(brush.GetBool("ToBig") || rolls.GetBool("ToSmall") || spray.GetBool("ToSmall"));
		foreach (Texture2D canvas in new[] { canvasA, canvasB }) {
			// Row 255 is painted and row 266 is clear, so the brush tool's stroke is only a few
			// rows tall.
			Assert.True(Near(canvas.GetPixel(200, 255), blue));
			Assert.Equal(Color.clear, canvas.GetPixel(200, 266));
		}

		Tap(new Vector3(-3f, 4.6f, 0));
		Assert.True(spray.GetBool("ToBig") && brush.GetBool("ToSmall"));
		Drag(new Vector3(-5.6f, 2, 0), new Vector3(4.8f, 2, 0), 60);
		foreach (Texture2D canvas in new[] { canvasA, canvasB }) {
			// With the spray, rows 384 and 394 are both painted, a taller stroke than the brush
			// tool's.
			Assert.True(Near(canvas.GetPixel(200, 384), blue));
			Assert.True(Near(canvas.GetPixel(200, 394), blue));
		}
		// A tap without moving stamps one dab: y -2 is v 0.25 on both walls.
		Tap(new Vector3(-3.2f, -2, 0));
		Tap(new Vector3(3.2f, -2, 0));
		foreach (Texture2D canvas in new[] { canvasA, canvasB }) {
			Assert.NotEqual(Color.clear, canvas.GetPixel(256, 128));
		}
	}

	[Fact]
	public void ObjectTouchingTheWallPaintsUnlessTheMouseIsOnAWall () {
		GameObject colour = Colour("colour", red);
		Texture2D canvasA = new Texture2D(512, 512), canvasB = new Texture2D(512, 512);
		Box("wall", Vector3.zero, new Vector3(8, 8, 0));
		GameObject roller = Make("roller", new Vector3(-2, 0, 0.03f));
		Script<PaintWallByA>(roller, p => { p.img = Brush(16); p.drawimg = canvasA; p.colorgm = colour; });
		Script<PaintWallByB>(roller, p => { p.img = Brush(32); p.drawimg = canvasB; p.colorgm = colour; });
		// The roller moves in 0.1 steps from x -2 to 0, one frame each, just off the wall at z
		// 0.03.
		for (int i = 0; i <= 20; i++) {
			roller.transform.position = new Vector3(-2 + 0.1f * i, 0, 0.03f);
			Host.Frame();
		}
		// x -2..0 on the 8-unit wall is u 0.25..0.5, pixels 128..256 on row 256.
		// The 15 px stamp of PaintWallByA lays less paint on each pixel than the 31 px one.
		Assert.True(canvasA.GetPixel(190, 256).r > 0.7f, "pixel is " + canvasA.GetPixel(190, 256));
		Assert.True(Near(canvasB.GetPixel(190, 256), red));

		// The pointer is held over the wall at (3, 3) while the roller moves along y -2 from x 1
		// to 2. That is u 0.625..0.75 and row 128, where pixel 320 stays clear on both canvases.
		Host.mousePosition = ScreenPoint(new Vector3(3, 3, 0));
		Host.Hold(true);
		for (int i = 0; i <= 10; i++) {
			roller.transform.position = new Vector3(1 + 0.1f * i, -2, 0.03f);
			Host.Frame();
		}
		Assert.Equal(Color.clear, canvasA.GetPixel(320, 128));
		Assert.Equal(Color.clear, canvasB.GetPixel(320, 128));
	}

	[Fact]
	public void CheckpointsGiveThreeStarsAndFinishThenReset () {
		UI_Star.starCountPaint = 0;
		GameObject root = new GameObject("StarRoot");
		AudioSource starSound = root.AddComponent<AudioSource>();
		Renderer[] stars = { new GameObject("s1").AddComponent<Renderer>(), new GameObject("s2").AddComponent<Renderer>(), new GameObject("s3").AddComponent<Renderer>() };
		root.AddComponent<UI_Star>();
		Script<UI_UpdateStar>(root, s => s.star = stars);
		GameObject complete = new GameObject("complete");
		complete.AddComponent<A_Award>();
		GameObject checkpaint = new GameObject("checkpaint");
		// 135 checkpoints on layer 8, which the mask 1 << 8 selects, are stacked 0.01 apart along
		// z.
		for (int i = 0; i < 135; i++) {
			Box("check" + i, new Vector3(0, 0, i * 0.01f), Vector3.one, 8, checkpaint.transform);
		}
		PaintCheck check = Script<PaintCheck>(new GameObject("check"), c => { c._lm = 1 << 8; c.checkpaint = checkpaint; c.complete = complete; });
		Host.Frame();
		Host.mousePosition = ScreenPoint(Vector3.zero);
		Host.Hold(true);
		// Each held frame switches off the nearest checkpoint; the count starts at 1 of 135.
		Host.Frames(39);
		// The first star comes on the 40th held frame, the second after 81 and the third after
		// 121. At the third, FinishPaintScene becomes 1 and the last checkpoint is off.
		Assert.True(stars[0].enabled);
		Assert.Equal(0, UI_Star.starCountPaint);
		Host.Frame();
		Assert.Equal(1, UI_Star.starCountPaint);
		Assert.True(stars[0].enabled && !stars[1].enabled);
		Assert.True(starSound.isPlaying);
		Host.Frames(41);
		Assert.True(stars[1].enabled && !stars[2].enabled);
		Assert.False(PlayerPrefs.HasKey("FinishPaintScene"));
		Host.Frames(40);
		Assert.True(stars[2].enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("FinishPaintScene"));
		Assert.False(checkpaint.transform.GetChild(134).gameObject.activeSelf);

		// Reset reactivates every checkpoint. Five held frames then leave child 4 off and child 5
		// on, and SetDisable switches the last one off.
		check.Reset();
		Assert.True(checkpaint.transform.GetChild(0).gameObject.activeSelf && checkpaint.transform.GetChild(134).gameObject.activeSelf);
		Host.Frames(5);
		Assert.False(checkpaint.transform.GetChild(4).gameObject.activeSelf);
		Assert.True(checkpaint.transform.GetChild(5).gameObject.activeSelf);
		check.SetDisable();
		Assert.False(checkpaint.transform.GetChild(134).gameObject.activeSelf);
	}
}
