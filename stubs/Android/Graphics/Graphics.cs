// Stand-in for Android.Graphics: colours, typefaces from the app's assets, rectangles, and bitmaps decoded, scaled and compressed for real on SkiaSharp; plus Graphics.Drawables.
using System;
using System.IO;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
	public enum Format { Unknown = 0, Rgba8888 = 1 }

	public struct Color
	{
		readonly int argb;
		Color (int argb) { this.argb = argb; }
		public static Color Transparent => new Color (0);
		public static Color White => new Color (unchecked ((int) 0xFFFFFFFF));
		public static Color Rgb (int red, int green, int blue) => new Color (unchecked ((int) 0xFF000000) | red << 16 | green << 8 | blue);
		public override string ToString () => "#" + argb.ToString ("X8");
	}

	public class Typeface : Java.Lang.Object
	{
		public string Name { get; private set; }

		/// <summary>
		/// Only the file's existence is checked and no font is loaded; for a missing asset Android
		/// throws a RuntimeException, here it is a FileNotFoundException.
		/// </summary>
		public static Typeface CreateFromAsset (AssetManager mgr, string path) =>
			File.Exists (AssetManager.PathOf (path)) ? new Typeface { Name = path } : throw new FileNotFoundException ("Font asset not found " + path);
	}

	public class Rect : Java.Lang.Object
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public void Set (int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public bool Contains (int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		internal readonly SKBitmap Sk;
		internal Bitmap (SKBitmap sk) { Sk = sk; }

		public int Width => Sk.Width;
		public int Height => Sk.Height;

		public static Bitmap CreateScaledBitmap (Bitmap src, int dstWidth, int dstHeight, bool filter) =>
			new Bitmap (src.Sk.Resize (new SKImageInfo (dstWidth, dstHeight), filter ? new SKSamplingOptions (SKFilterMode.Linear) : new SKSamplingOptions (SKFilterMode.Nearest)));

		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			using (var image = SKImage.FromBitmap (Sk))
			using (var data = image.Encode (format.Sk, quality))
				data.SaveTo (stream);
			// Always true here; Android returns false when the bitmap could not be compressed.
			return true;
		}

		/// <summary>
		/// config is ignored; the SkiaSharp bitmap takes its default colour type.
		/// </summary>
		public static Bitmap CreateBitmap (int width, int height, Config config) => new Bitmap (new SKBitmap (width, height));
		public void Recycle () => Sk.Dispose ();

		public sealed class Config : Java.Lang.Object
		{
			public static readonly Config Argb8888 = new Config ();
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			internal SKEncodedImageFormat Sk;
			public static readonly CompressFormat Jpeg = new CompressFormat { Sk = SKEncodedImageFormat.Jpeg };
		}
	}

	public class RectF : Java.Lang.Object
	{
		internal SKRect Sk;
		public RectF (float left, float top, float right, float bottom) { Sk = new SKRect (left, top, right, bottom); }
	}

	public class Shader : Java.Lang.Object
	{
		internal SKShader Sk;

		public sealed class TileMode : Java.Lang.Object
		{
			internal SKShaderTileMode Sk;
			public static readonly TileMode Clamp = new TileMode { Sk = SKShaderTileMode.Clamp };
		}
	}

	public class BitmapShader : Shader
	{
		public BitmapShader (Bitmap bitmap, TileMode tileX, TileMode tileY) { Sk = SKShader.CreateBitmap (bitmap.Sk, tileX.Sk, tileY.Sk); }
	}

	public class Paint : Java.Lang.Object
	{
		internal readonly SKPaint Sk = new SKPaint ();
		public bool AntiAlias { get => Sk.IsAntialias; set => Sk.IsAntialias = value; }
		public Shader SetShader (Shader shader) { Sk.Shader = shader.Sk; return shader; }
	}

	public class Canvas : Java.Lang.Object
	{
		readonly SKCanvas sk;
		public Canvas (Bitmap bitmap) { sk = new SKCanvas (bitmap.Sk); }
		public void DrawRoundRect (RectF rect, float rx, float ry, Paint paint) { sk.DrawRoundRect (rect.Sk, rx, ry, paint.Sk); sk.Flush (); }
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; }
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
		}

		// Bounds only, or the image scaled down by the largest power of two not above InSampleSize, as Android decodes.
		public static Bitmap DecodeFile (string pathName, Options opts)
		{
			using var codec = SKCodec.Create (pathName);
			if (codec == null)
				return null;
			var sample = 1;
			while (sample * 2 <= (opts?.InSampleSize ?? 1))
				sample *= 2;
			if (opts != null) {
				// Android leaves OutWidth and OutHeight at the full image size when
				// InJustDecodeBounds is set; here they are divided by the sample even then.
				opts.OutWidth = codec.Info.Width / sample;
				opts.OutHeight = codec.Info.Height / sample;
				if (opts.InJustDecodeBounds)
					return null;
			}
			var bitmap = SKBitmap.Decode (codec);
			return new Bitmap (sample == 1 ? bitmap : bitmap.Resize (new SKImageInfo (Math.Max (1, bitmap.Width / sample), Math.Max (1, bitmap.Height / sample)), new SKSamplingOptions (SKFilterMode.Linear)));
		}

		public static System.Threading.Tasks.Task<Bitmap> DecodeFileAsync (string pathName, Options opts) => System.Threading.Tasks.Task.Run (() => DecodeFile (pathName, opts));

		public static Bitmap DecodeResource (Resources res, int id) => Resources.DrawablePath (id) is string path ? DecodeFile (path, null) : null;
	}
}

namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object { }
}
