using UnityEngine;
using Xunit;

public class PaintingTests : SceneTest {
	static bool Near (Color a, Color b) {
		return Mathf.Abs(a.r - b.r) < 0.05f && Mathf.Abs(a.g - b.g) < 0.05f && Mathf.Abs(a.b - b.b) < 0.05f && Mathf.Abs(a.a - b.a) < 0.05f;
	}

	[Fact]
	public void BuilderStrokeLaysTheColourAlongTheDrag () {
		CameraOverView.cameraState = 4;
		MainCamera();
		Color red = new Color(1, 0, 0, 1);
		Texture2D canvas = new Texture2D(512, 512);
		Box("LittleBuilderA", Vector3.zero, new Vector3(8, 8, 1));
		Script<PaintBuilderA>(new GameObject("painter"), p => {
			p.img = Brush(32);
			p.drawimg = canvas;
			p.colorgm = Colour("colour", red);
			p._lm = -1;
		});
		Host.Frame();
		Drag(new Vector3(-2, 0, 0), new Vector3(2, 0, 0), 20);
		// The box's face spans 0..1 across 8 units, so x -2..2 is u 0.25..0.75, pixels 128..384 on row 256.
		for (int x = 140; x <= 370; x += 10) {
			Assert.True(Near(canvas.GetPixel(x, 256), red), "pixel " + x + " is " + canvas.GetPixel(x, 256));
		}
		Assert.Equal(Color.clear, canvas.GetPixel(256, 300));
		Assert.Equal(Color.clear, canvas.GetPixel(60, 256));
		Assert.Equal(Color.clear, canvas.GetPixel(450, 256));
	}
}
