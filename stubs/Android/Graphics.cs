// Stand-in for Android.Graphics and Android.Media: colours, drawables and real image work handed on to SkiaSharp.
using System;
using System.Globalization;
using System.IO;
using Android.Content.Res;
using Android.Host;
using SkiaSharp;

namespace Android.Graphics
{
	public struct Color
	{
		private readonly uint argb;

		private Color(uint argb)
		{
			this.argb = argb;
		}

		public static Color Transparent { get { return new Color(0); } }

		public static Color ParseColor(string colorString)
		{
			// Colour names such as "red", which Android accepts, throw FormatException here. A
			// seven-character #RRGGBB gets full alpha, and a longer text is used as given.
			uint value = uint.Parse(colorString.TrimStart('#'), NumberStyles.HexNumber);
			return new Color(colorString.Length == 7 ? 0xFF000000 | value : value);
		}

		public override string ToString()
		{
			return (argb >> 24) == 0xFF ? "#" + (argb & 0xFFFFFF).ToString("X6") : "#" + argb.ToString("X8");
		}
	}

	public class Bitmap : Java.Lang.Object
	{
		internal SKBitmap Image;

		internal Bitmap(SKBitmap image)
		{
			Image = image;
		}

		public int Width { get { return Image.Width; } }
		public int Height { get { return Image.Height; } }

		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			using (SKData data = SKImage.FromBitmap(Image).Encode(SKEncodedImageFormat.Jpeg, quality))
				data.SaveTo(stream);
			stream.Flush();
			return true;
		}

		public override void Dispose()
		{
			Image.Dispose();
		}

		public enum CompressFormat
		{
			Jpeg
		}

		public enum Config
		{
			Argb8888
		}
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public Bitmap.Config InPreferredConfig { get; set; }
		}

		public static Bitmap DecodeFile(string pathName)
		{
			SKBitmap image = SKBitmap.Decode(pathName);
			return image != null ? new Bitmap(image) : null;
		}

		public static Bitmap DecodeResource(Resources res, int id, Options opts)
		{
			// The options are ignored, so InPreferredConfig has no effect here, unlike on Android.
			using (Stream stream = Phone.Current.App.Drawable(id))
				return new Bitmap(SKBitmap.Decode(stream));
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		internal Drawable(string name)
		{
			Name = name;
		}

		internal string Name { get; private set; }
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Resources res, Android.Graphics.Bitmap bitmap) : base("bitmap " + bitmap.Width + "x" + bitmap.Height)
		{
		}
	}
}

namespace Android.Media
{
	public static class ThumbnailUtils
	{
		// Scales the picture to cover width x height and crops the middle of it; no picture gives none.
		public static Android.Graphics.Bitmap ExtractThumbnail(Android.Graphics.Bitmap source, int width, int height)
		{
			if (source == null)
				return null;
			float scale = Math.Max((float)width / source.Width, (float)height / source.Height);
			float left = (width - source.Width * scale) / 2, top = (height - source.Height * scale) / 2;
			var thumbnail = new SKBitmap(width, height);
			using (var canvas = new SKCanvas(thumbnail))
			using (SKImage image = SKImage.FromBitmap(source.Image))
				canvas.DrawImage(image, SKRect.Create(left, top, source.Width * scale, source.Height * scale), new SKSamplingOptions(SKFilterMode.Linear));
			return new Android.Graphics.Bitmap(thumbnail);
		}
	}
}
