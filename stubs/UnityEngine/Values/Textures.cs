// Stand-in for the Unity engine (UnityEngine): Texture, Texture2D with real pixels and PNG coding, RenderTexture, Sprite.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
	}

	/// <summary>
	/// Pixels are kept row by row from the bottom row up (index = y * width + x), as Unity hands them out.
	/// A new texture is transparent black. Mip levels other than 0 are not kept.
	/// </summary>
	public class Texture2D : Texture
	{
		Color[] pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			format = textureFormat;
			SetSize(width, height);
		}

		void SetSize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		int Wrap(int v, int size) => wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(v, 0, size - 1) : ((v % size) + size) % size;

		/// <summary>Outside the texture the coordinates repeat or clamp by wrapMode.</summary>
		public Color GetPixel(int x, int y) => pixels[Wrap(y, height) * width + Wrap(x, width)];
		public void SetPixel(int x, int y, Color color) => pixels[Wrap(y, height) * width + Wrap(x, width)] = color;

		/// <summary>u, v in 0..1 over the whole texture; blends the four nearest pixel centres.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		public Color[] GetPixels() => GetPixels(0);
		public Color[] GetPixels(int miplevel) { CheckMip(miplevel); return (Color[])pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors) => SetPixels(colors, 0);

		public void SetPixels(Color[] colors, int miplevel)
		{
			CheckMip(miplevel);
			if (colors == null || colors.Length < pixels.Length)
				throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, pixels, pixels.Length);
		}

		void CheckMip(int miplevel)
		{
			if (miplevel != 0) throw new ArgumentException("Only mip level 0 is kept here");
		}

		void CheckBlock(int x, int y, int w, int h)
		{
			if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > width || y + h > height)
				throw new ArgumentException("Texture rectangle is out of bounds");
		}

		/// <summary>New size; the old pixels are dropped (transparent black).</summary>
		public bool Resize(int width, int height) { SetSize(width, height); return true; }

		/// <summary>Uploading to a graphics card: nothing to do here, the pixels are already in place.</summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

		/// <summary>No lossy compression here: the pixels stay exact.</summary>
		public void Compress(bool highQuality) { }

		/// <summary>Copies the source rectangle of the active RenderTexture (no active one: the screen, which
		/// nothing draws on, so black) to (destX, destY). Only the part inside both is copied.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			RenderTexture rt = RenderTexture.active;
			int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
			int srcW = rt != null ? rt.width : Screen.width, srcH = rt != null ? rt.height : Screen.height;
			for (int j = 0; j < h; j++)
				for (int i = 0; i < w; i++)
				{
					int x = sx + i, y = sy + j, dx = destX + i, dy = destY + j;
					if (x < 0 || y < 0 || x >= srcW || y >= srcH || dx < 0 || dy < 0 || dx >= width || dy >= height) continue;
					pixels[dy * width + dx] = rt != null ? rt.pixels[y * srcW + x] : Color.black;
				}
		}

		/// <summary>Decodes a PNG or JPG; the texture takes the image's size and format. False (texture unchanged)
		/// when the bytes are no image.</summary>
		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			SetSize(img.Width, img.Height);
			format = data[0] == 0x89 ? TextureFormat.ARGB32 : TextureFormat.RGB24;   // PNG keeps alpha, JPG has none
			byte[] d = img.Data;
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int s = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color32(d[s], d[s + 1], d[s + 2], d[s + 3]);
				}
			return true;
		}

		/// <summary>PNG bytes; RGB24 textures are written without alpha.</summary>
		public byte[] EncodeToPNG()
		{
			int n = format == TextureFormat.RGB24 ? 3 : 4;
			var d = new byte[width * height * n];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					int o = ((height - 1 - y) * width + x) * n;
					d[o] = c.r; d[o + 1] = c.g; d[o + 2] = c.b;
					if (n == 4) d[o + 3] = c.a;
				}
			var ms = new MemoryStream();
			new ImageWriter().WritePng(d, width, height,
				n == 4 ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
			return ms.ToArray();
		}
	}

	/// <summary>A render target: a pixel buffer that cameras would draw into. Nothing draws here, so it stays
	/// transparent black unless engine code writes <c>pixels</c>.</summary>
	public class RenderTexture : Texture
	{
		/// <summary>Bottom row first, index = y * width + x.</summary>
		internal Color[] pixels;

		public static RenderTexture active { get; set; }
		public int depth { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			pixels = new Color[width * height];
		}
	}

	/// <summary>A rectangle of a texture; pivot is in pixels from the rect's bottom-left corner.</summary>
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>pivot is given as a fraction of the rect (0.5, 0.5 = centre).</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite
			{
				texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
				name = texture != null ? texture.name : "",
			};
	}
}
