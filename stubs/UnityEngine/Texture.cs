// Stand-in for UnityEngine's Texture, Texture2D, RenderTexture and ImageConversion (no image codec here: PNG data is kept as raw RGBA).
using System;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
	}

	public enum TextureFormat
	{
		RGBA32 = 4,
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		internal Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }

		internal void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color32[w * h];
		}

		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

		public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }

		public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
		}

		// Nothing is rendered here, so the screen reads back black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int j = 0; j < (int)source.height && destY + j < height; j++)
				for (int i = 0; i < (int)source.width && destX + i < width; i++)
					pixels[(destY + j) * width + destX + i] = new Color32(0, 0, 0, 255);
		}

		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

		public void Release() { }
	}

	public static class ImageConversion
	{
		/// <summary>
		/// The output is an 8-byte width and height header followed by raw RGBA, not a PNG file as
		/// Unity produces, so only LoadImage here can read it back.
		/// </summary>
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			byte[] data = new byte[8 + tex.pixels.Length * 4];
			BitConverter.GetBytes(tex.width).CopyTo(data, 0);
			BitConverter.GetBytes(tex.height).CopyTo(data, 4);
			for (int i = 0; i < tex.pixels.Length; i++)
			{
				Color32 c = tex.pixels[i];
				data[8 + i * 4] = c.r;
				data[9 + i * 4] = c.g;
				data[10 + i * 4] = c.b;
				data[11 + i * 4] = c.a;
			}
			return data;
		}

		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			// Real PNG or JPG data fails this size check and gives false, where Unity would decode
			// it.
			if (data == null || data.Length < 8) return false;
			int w = BitConverter.ToInt32(data, 0), h = BitConverter.ToInt32(data, 4);
			if (w < 0 || h < 0 || data.Length != 8 + w * h * 4) return false;
			tex.Resize(w, h);
			for (int i = 0; i < tex.pixels.Length; i++)
				tex.pixels[i] = new Color32(data[8 + i * 4], data[9 + i * 4], data[10 + i * 4], data[11 + i * 4]);
			return true;
		}
	}
}
