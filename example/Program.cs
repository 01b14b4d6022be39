// The start: does the host's part for the builder-painting scene. It builds the scene the editor
// once held, drags the mouse across the little builder, and prints how many canvas pixels took the
// colour. The drag's length in world units may be given (default 4; the builder is 8 wide).
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		float length = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 4f;
		Host.Reset();
		CameraOverView.cameraState = 4;

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();

		GameObject builder = new GameObject("LittleBuilderA");
		builder.transform.localScale = new Vector3(8, 8, 1);
		builder.AddComponent<BoxCollider>();

		Texture2D brush = new Texture2D(32, 32);
		for (int x = 0; x < 32; x++) {
			for (int y = 0; y < 32; y++) {
				float r = Mathf.Sqrt((x - 16) * (x - 16) + (y - 16) * (y - 16)) / 16f;
				brush.SetPixel(x, y, new Color(1, 1, 1, Mathf.Clamp01(1 - r)));
			}
		}
		Texture2D canvas = new Texture2D(512, 512);
		Color colour = new Color(0.2f, 0.6f, 1f, 1f);
		GameObject colourObject = new GameObject("colour");
		colourObject.AddComponent<Renderer>().material.color = colour;

		GameObject painter = new GameObject("painter");
		painter.SetActive(false);
		PaintBuilderA paint = painter.AddComponent<PaintBuilderA>();
		paint.img = brush;
		paint.drawimg = canvas;
		paint.colorgm = colourObject;
		paint._lm = -1;
		painter.SetActive(true);
		Host.Frame();

		// An orthographic camera of half-height 5 on a 1024 x 768 screen: 76.8 pixels a world unit.
		Host.keys.Add(KeyCode.Mouse0);
		for (int i = 0; i <= 30; i++) {
			float wx = -length / 2 + length * i / 30f;
			Host.mousePosition = new Vector3(512 + wx * 76.8f, 384 + 0.5f * 76.8f, 0);
			Host.Frame();
		}
		Host.keys.Remove(KeyCode.Mouse0);
		Host.Frame();

		int count = 0;
		foreach (Color c in canvas.GetPixels()) {
			if (Mathf.Abs(c.r - colour.r) < 0.1f && Mathf.Abs(c.g - colour.g) < 0.1f && Mathf.Abs(c.b - colour.b) < 0.1f && c.a > 0.9f) {
				count++;
			}
		}
		Console.WriteLine(count + " canvas pixels took the colour after a drag of " + length.ToString(CultureInfo.InvariantCulture) + " units across the builder");
	}
}
