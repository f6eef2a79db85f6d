/*
 * Shows a message while something loads. SetContentView also caches the tv_message TextView, so
 * SetFont and SetMessage work only after a layout holding that view has been set.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using BrateLin;
using CydeRio.Core;

namespace CydeRio.UI.CoreV5
{
	[Activity(Label = "")]
	public class LoadingPanel : Activity, ILoadingPanel
	{
		protected TextView mTextViewMessage;

		public override void SetContentView(int layoutResID)
		{
			base.SetContentView(layoutResID);
			mTextViewMessage = FindViewById<TextView>(Resource.Id.tv_message);
		}

		// Back is the hud's (popups, menu).
		public override void OnBackPressed()
		{
			Parent.OnBackPressed();
		}

		public void SetFont(Typeface aTypeface)
		{
			mTextViewMessage.Typeface = aTypeface;
		}

		public void SetMessage(string aMessage)
		{
			mTextViewMessage.Text = aMessage;
		}
	}
}
