using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Views;

namespace BrateLin
{
	public static class AndroidTools
	{
		// Starts (or finds) the hud's child activity of that type under the name.
		public static ViewActivityHolder GetActivityFromString(string aName, Type aType)
		{
			View lView = MainActivity.INSTANCE.GetViewFromIntent(aName, aType);
			return new ViewActivityHolder(lView, MainActivity.INSTANCE.LocalActivityManager.GetActivity(aName), aName);
		}

		// Density-independent units to the screen's pixels.
		public static int DpToPixels(int aDp)
		{
			return (int)(aDp * MainActivity.INSTANCE.Resources.DisplayMetrics.Density);
		}

		// Decodes a photo at a power-of-two reduction that keeps both sides at 1024 or more.
		public static async Task<Bitmap> LoadLargeImage(string aPath)
		{
			BitmapFactory.Options lOptions = new BitmapFactory.Options();
			lOptions.InJustDecodeBounds = true;
			await BitmapFactory.DecodeFileAsync(aPath, lOptions);

			lOptions.InSampleSize = 1;
			while (lOptions.OutWidth / (lOptions.InSampleSize * 2) >= 1024 && lOptions.OutHeight / (lOptions.InSampleSize * 2) >= 1024)
			{
				lOptions.InSampleSize *= 2;
			}
			lOptions.InJustDecodeBounds = false;
			return await BitmapFactory.DecodeFileAsync(aPath, lOptions);
		}

		// Scales down to fit aMaxWidth x aMaxHeight, keeping the proportions.
		public static Bitmap GetResizedBitmap(Bitmap aBitmap, int aMaxWidth, int aMaxHeight)
		{
			float lScale = Math.Min(1f, Math.Min((float)aMaxWidth / aBitmap.Width, (float)aMaxHeight / aBitmap.Height));
			return Bitmap.CreateScaledBitmap(aBitmap, (int)(aBitmap.Width * lScale), (int)(aBitmap.Height * lScale), true);
		}
	}
}
