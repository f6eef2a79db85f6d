using System;
using System.Collections.Generic;
using Android.App;
using Android.Support.V4.App;
using Android.Widget;
using BrateLin;
using CydeRio.Core;

namespace CydeRio.UI.CoreV5
{
	// The help screens (images), one HelpFragment at a time: a tap shows the next, close or the last tap ends it.
	[Activity(Label = "Wake Up!")]
	public class HelpPanel : FragmentActivity, IHelpPanel
	{
		public event OnUserInput_Emtpy onClose;

		protected List<int> mScreens;
		protected int mPosition;

		// Back is the hud's (popups, menu).
		public override void OnBackPressed()
		{
			Parent.OnBackPressed();
		}

		public void SetHelpScreens(List<int> aScreens)
		{
			mScreens = aScreens;
			FindViewById<Button>(Resource.Id.closeButton).Click += OnClose;
			FindViewById<FrameLayout>(Resource.Id.helpContainer).Click += OnNextScreen;
			ShowScreen(0);
		}

		protected void ShowScreen(int aPosition)
		{
			mPosition = aPosition;
			HelpFragment lFragment = new HelpFragment();
			lFragment.SetString(mScreens[aPosition].ToString(), aPosition);
			SupportFragmentManager.BeginTransaction().Replace(Resource.Id.helpContainer, lFragment).Commit();
		}

		protected void OnNextScreen(object sender, EventArgs e)
		{
			if (mPosition + 1 < mScreens.Count)
			{
				ShowScreen(mPosition + 1);
			}
			else
			{
				OnClose(sender, e);
			}
		}

		protected void OnClose(object sender, EventArgs e)
		{
			if (onClose != null)
			{
				onClose();
			}
		}
	}
}
