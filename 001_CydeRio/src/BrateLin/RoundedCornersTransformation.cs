using Android.Graphics;
using Square.Picasso;

namespace BrateLin
{
	// Picasso transformation: the image with its corners rounded to the radius (half the size gives a circle).
	public class RoundedCornersTransformation : Java.Lang.Object, ITransformation
	{
		protected int mRadius;

		public RoundedCornersTransformation(int aRadius)
		{
			mRadius = aRadius;
		}

		public string Key
		{
			get { return "rounded(" + mRadius + ")"; }
		}

		public Bitmap Transform(Bitmap source)
		{
			Bitmap lOutput = Bitmap.CreateBitmap(source.Width, source.Height, Bitmap.Config.Argb8888);
			Paint lPaint = new Paint();
			lPaint.AntiAlias = true;
			lPaint.SetShader(new BitmapShader(source, Shader.TileMode.Clamp, Shader.TileMode.Clamp));
			new Canvas(lOutput).DrawRoundRect(new RectF(0, 0, source.Width, source.Height), mRadius, mRadius, lPaint);
			source.Recycle();
			return lOutput;
		}
	}
}
