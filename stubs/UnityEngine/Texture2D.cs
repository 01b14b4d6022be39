// Stand-in for Unity 4's Texture2D: real pixels in memory, rows from the bottom up, read and written
// in blocks; Apply uploads nothing.
namespace UnityEngine {
	public class Texture2D : Texture {
		Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Unlike Unity, which clamps or repeats coordinates by wrap mode, an x past the width here
		/// reads into the next row.
		/// </summary>
		public Color GetPixel (int x, int y) { return pixels[y * width + x]; }
		public void SetPixel (int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color[] GetPixels () { return GetPixels(0, 0, width, height); }
		/// <summary>
		/// Ignores miplevel, unlike Unity, which reads that mip.
		/// </summary>
		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight, int miplevel) { return GetPixels(x, y, blockWidth, blockHeight); }
		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight) {
			Check(x, y, blockWidth, blockHeight);
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) {
				System.Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			}
			return block;
		}
		public void SetPixels (Color[] colors) { SetPixels(0, 0, width, height, colors); }
		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel) { SetPixels(x, y, blockWidth, blockHeight, colors); }
		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors) {
			Check(x, y, blockWidth, blockHeight);
			for (int j = 0; j < blockHeight; j++) {
				System.Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
			}
		}
		void Check (int x, int y, int w, int h) {
			if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > width || y + h > height) {
				throw new UnityException("Texture rectangle is out of bounds (" + x + "," + y + "," + w + "," + h + ")");
			}
		}
		public void Apply () {}
	}
}
