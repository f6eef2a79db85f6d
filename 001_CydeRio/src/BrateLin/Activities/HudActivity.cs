/*
 * Runs the navigation drawer. PrepareControls binds the menu rows to their handlers, shows the
 * package version and applies bold fonts. SetUser later attaches a User whose login, logout and
 * update events redraw the account area. SetupUser switches between the logged-in and logged-out
 * layouts, either loading the avatar with Picasso or clearing the name and image. Most rows
 * navigate through CydeRio_App.NavigateToUrl or open a browser through OpenExternalURL, while
 * login, logout and search are exposed as events for the host to handle.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Android.OS;
using Android.Views;
using CydeRio.Core;
using BrateLin.Activities;
using Square.Picasso;
using static CydeRio.UI.CoreV5.CustomMyAccountPanelHtml;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;
using CydeRio.UI.CoreV5;
using Android.Net;

namespace BrateLin.Activities
{
	[Activity(Label = "Wake Up!")]
	public class HudActivity : Activity, IMenu
	{
		/// <summary>
		/// Null until SetUser runs; SetupUser and ShowHideUser dereference it, so SetUser must come
		/// before any redraw.
		/// </summary>
		protected User mUser;

		protected LinearLayout linearLayoutUserButtonsContainer;
		protected LinearLayout linearLayoutMenuLogin;
		protected LinearLayout linearLayoutMenuLogout;

		/// <summary>
		/// Each event is raised by its click handler only when at least one subscriber is attached;
		/// with none, the click does nothing.
		/// </summary>
		public event OnUserInput_Emtpy onViewSearch;
		public event OnUserInput_Emtpy onViewQuestions;
		public event OnUserInput_Emtpy onViewAccount;
		public event OnUserInput_Emtpy onViewMyNotifications;
		public event OnUserInput_Emtpy onLogin;
		public event OnUserInput_Emtpy onLogout;
		public event OnUserInput_Emtpy onViewStore;
		public event OnUserInput_Emtpy onViewHistory;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Hud);

			PrepareControls();
		}

        /// <summary>
        /// Hands Back to the hosting activity, which relies on Parent being set, so this activity
        /// works only when embedded in another.
        /// </summary>
        public override void OnBackPressed()
        {
			base.Parent.OnBackPressed();
        }

        /// <summary>
        /// Subscribes the login, update, award and rank handlers to the user's events, then draws
        /// the initial state on the UI thread.
        /// </summary>
        public void SetUser(User aUser)
		{
			mUser = aUser;
			mUser.onUserLogIn += LoginChanged;
			mUser.onUserLogOut += LoginChanged;
			mUser.onUserUpdated += UserUpdated;
			mUser.onPointsAward += PointsAwarded;
			mUser.onCoinsAward += CoinsAwarded;
			mUser.onNewRank += NewRank;

			this.RunOnUiThread(() => {
				SetupUser();
			});
		}

		/// <summary>
		/// Expects PrepareControls to have bound the menu layouts. When logged in, the logout row,
		/// user buttons, full name and avatar are shown; when logged out, only the login row is
		/// shown, and the name, image and progress are cleared. ShowHideUser then applies the same
		/// login test to the edit-account row.
		/// </summary>
		public void SetupUser()
		{
			if (mUser.IsLoggedIn())
			{
				linearLayoutMenuLogout.Visibility = ViewStates.Visible;
				linearLayoutMenuLogin.Visibility = ViewStates.Gone;
				linearLayoutUserButtonsContainer.Visibility = ViewStates.Visible;
				

				this.FindViewById<TextView>(Resource.Id.textViewUsername).Text = mUser.Firstname + " " + mUser.Lastname;

				// The avatar is resized to 120 by 120, center-cropped and given a rounded-corner
				// transform of 60 before being set into the image view.
				Picasso.With(MainActivity.INSTANCE.BaseContext)
				.Load(ProjectMainActivity.GetImageUrl(mUser.Icon))
				.Transform(new RoundedCornersTransformation(60))
				.Resize(120, 120)
				.CenterCrop()
				.Into(this.FindViewById<ImageView>(Resource.Id.imageViewUser));
			}
			else
			{

				linearLayoutMenuLogout.Visibility = ViewStates.Gone;
				linearLayoutMenuLogin.Visibility = ViewStates.Visible;
				linearLayoutUserButtonsContainer.Visibility = ViewStates.Gone;

				this.FindViewById<TextView>(Resource.Id.textViewUsername).Text = string.Empty;
				this.FindViewById<ImageView>(Resource.Id.imageViewUser).SetImageDrawable(null);
				this.SetProgress(0);
			}
			
			ShowHideUser();
		}


		/// <summary>
		/// Hides the navigation panel, fetches the account panel's activity and view by name, lays
		/// out the Account screen in it, and slides that view in with slideUp.
		/// </summary>
		void ShowEditAccountPanel()
		{
			CydeRio_App.INSTANCE.HideNavigationPanel();

			ViewActivityHolder tVAH = AndroidTools.GetActivityFromString("CustomMyAccountPanelHtml", typeof(CustomMyAccountPanelHtml));


			CustomMyAccountPanelHtml tActivity = (CustomMyAccountPanelHtml)tVAH.Activity;
			tActivity.SetContentView(Resource.Layout.Account);

			ProjectMainActivity.PINSTANCE.ShowMessage(tVAH.View, ProjectMainActivity.PINSTANCE.slideUp);
		}

		void textViewUserEdit_Click(object sender, EventArgs e)
		{
			ShowEditAccountPanel();
		}

		void linearLayoutEditAccount_Click(object sender, EventArgs e)
		{
			ShowEditAccountPanel();
		}

		void linearLayoutMenuLogout_Click(object sender, EventArgs e)
		{
			// The null check skips invoking an event that has no subscribers, which would
			// otherwise throw.
			if (onLogout != null)
			{
				onLogout();
			}
		}

		void linearLayoutMenuLogin_Click(object sender, EventArgs e)
		{
			if (onLogin != null)
			{
				onLogin();
			}
		}

        #region Navigation Drawer Click Events  

		void linearLayoutMenuFeatured_Click(object sender, EventArgs e)
		{
			CydeRio_App.INSTANCE.Hud_OnHome();
		}

		void linearLayoutMenuHelp_Click(object sender, EventArgs e)
		{
			// Paths here use a numeric first segment: "/2/" followed by an id, or "/12/" followed
			// by a screen name, all resolved by NavigateToUrl.
			CydeRio_App.INSTANCE.NavigateToUrl("/2/" + Confg.HELP_RESOURCE_ID);
		}

		void linearLayoutMenuSponsors_Click(object sender, EventArgs e)
		{
		}


		void textViewLearnMore_Click(object sender, EventArgs e)
		{
			Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://www.vendor-apps.example/"));
			// NewTask is required because the intent is started from BaseContext rather than from
			// an Activity.
			browserIntent.AddFlags(ActivityFlags.NewTask);
			this.BaseContext.StartActivity(browserIntent);
		}



		void linearLayoutAbout_Click(object sender, EventArgs e)
		{
			CydeRio_App.INSTANCE.NavigateToUrl("/2/" + Confg.ABOUT_PARTNER_ID);
		}

		void linearLayoutBadges_Click(object sender, EventArgs e)
		{
		}

		void linearLayoutMenuBadges_Click(object sender, EventArgs e)
		{
			CydeRio_App.INSTANCE.NavigateToUrl("/12/Badges");
		}

		void linearLayoutPartners_Click(object sender, EventArgs e)
		{
			
		}

		void linearLayoutMenuSearch_Click(object sender, EventArgs e)
		{
			 if (onViewSearch != null)
			{
				onViewSearch();
			}
		}

		void On_ContactUsClicked(object sender, EventArgs e)
		{
            CydeRio_App.INSTANCE.NavigateToUrl("/2/" + Lang.CONTACT_US_CONTENT);
        }

		void On_SearchClicked(object sender, EventArgs e)
		{
			CydeRio_App.INSTANCE.NavigateToUrl("/12/SearchRejoice");
		}

		void On_MyFavoritesClicked(object sender, EventArgs e)
		{

            // Logged-in users go straight to the favorites screen. Otherwise RequireLogin runs
            // first, and its completion callback hides the navigation panel and navigates on the
            // UI thread.
            if (CydeRio_App.INSTANCE.currentUser.IsLoggedIn()) {
                CydeRio_App.INSTANCE.NavigateToUrl("/12/MyActions/2");
            } else {
                CydeRio_App.INSTANCE.RequireLogin(() => {
                    CydeRio_Tools.RunOnUIThread(() => {
                        Console.WriteLine("HUD FAVORITES ON LOGIN COMPLETE");
                        CydeRio_App.INSTANCE.HideNavigationPanel();
                        CydeRio_App.INSTANCE.NavigateToUrl("/12/MyActions/2");
                    });
                });
            }
		}

		void On_DonateClicked(object sender, EventArgs e)
		{
			OpenExternalURL(Confg.DONATION_LINK);
		}

		void On_QuestionAnswerClicked(object sender, EventArgs e)
		{
			CydeRio_App.INSTANCE.NavigateToUrl("/12/FAQ");
		}

		void On_StoreClicked(object sender, EventArgs e)
		{
			OpenExternalURL(Lang.STORE_URL);

		}

		void On_EventsClicked(object sender, EventArgs e)
		{
			OpenExternalURL(Lang.EVENTS_URL);

		}

		/// <summary>
		/// Opens externalURL with ACTION_VIEW through BaseContext, hence the NewTask flag; being
		/// virtual, subclasses may replace this behaviour.
		/// </summary>
		public virtual void OpenExternalURL(string externalURL) {
			Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(externalURL));
			browserIntent.AddFlags(ActivityFlags.NewTask);
			this.BaseContext.StartActivity(browserIntent);
		}

		#endregion

		/// <summary>
		/// Must run after SetContentView(Resource.Layout.Hud), because every FindViewById here
		/// assumes those ids exist. The About text reuses textViewLearnMore_Click, while the About
		/// image button navigates to the about content page.
		/// </summary>
		void PrepareControls()
		{
			linearLayoutMenuLogin = this.FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuLogin);
			linearLayoutMenuLogout = this.FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuLogout);
			linearLayoutUserButtonsContainer = this.FindViewById<LinearLayout>(Resource.Id.linearLayoutUserButtonsContainer);
            var linearLayoutEditAccount = FindViewById<LinearLayout>(Resource.Id.linearLayoutEditAccount);

			linearLayoutMenuLogin.Click += linearLayoutMenuLogin_Click;
			linearLayoutMenuLogout.Click += linearLayoutMenuLogout_Click;

			linearLayoutEditAccount.Click += linearLayoutEditAccount_Click;

			var linearLayoutMenuSearch = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuSearch);
			var linearLayoutMenuContactUs = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuContactUs);
			var linearLayoutMenuFavorties = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuFavorites);
			var linearLayoutMenuDonate = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuDonate);
			var linearLayoutMenuQA = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuQA);
			var linearLayoutMenuStore = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuStore);
			var linearLayoutMenuEvents = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenuEvents);

			linearLayoutMenuSearch.Click += On_SearchClicked;
			linearLayoutMenuContactUs.Click += On_ContactUsClicked;
			linearLayoutMenuFavorties.Click += On_MyFavoritesClicked;
			linearLayoutMenuDonate.Click += On_DonateClicked;
			linearLayoutMenuQA.Click += On_QuestionAnswerClicked;
			linearLayoutMenuStore.Click += On_StoreClicked;
			linearLayoutMenuEvents.Click += On_EventsClicked;


			// The version label combines VersionName and VersionCode; for example, name 2.1 with
			// code 34 shows "Version 2.1 #34".
			PackageInfo pInfo = this.PackageManager.GetPackageInfo(this.PackageName, 0);
			FindViewById<TextView>(Resource.Id.textViewVersion).Text =
			"Version " + pInfo.VersionName + " #" + pInfo.VersionCode;

			var textViewLearnMore = FindViewById<TextView>(Resource.Id.textViewLearnMore);
			textViewLearnMore.Click += textViewLearnMore_Click;

			var textViewAbout = FindViewById<TextView>(Resource.Id.textViewAbout);
			textViewAbout.Click += textViewLearnMore_Click;

			var imageButtonAbout = this.FindViewById<ImageButton>(Resource.Id.imageButtonAbout);
			imageButtonAbout.Click += linearLayoutAbout_Click;

			SetFonts();
		}

		/// <summary>
		/// Virtual, so a subclass can restyle the labels; the base sets each listed label to
		/// ProjectMainActivity.FONT_BOLD.
		/// </summary>
		protected virtual void SetFonts()
		{ 
			FindViewById<TextView>(Resource.Id.textViewHome).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewSearch).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewContactUs).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewDonate).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewFAQ).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewStore).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewEventsList).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewEvents).Typeface = ProjectMainActivity.FONT_BOLD;
			FindViewById<TextView>(Resource.Id.textViewMyActions).Typeface = ProjectMainActivity.FONT_BOLD;
		}

		/// <summary>
		/// The edit-account row follows the login state and is looked up again here rather than
		/// kept in a field.
		/// </summary>
		void ShowHideUser()
		{
			var linearLayoutEditAccount = FindViewById<LinearLayout>(Resource.Id.linearLayoutEditAccount);

			if (mUser.IsLoggedIn())
			{
				linearLayoutEditAccount.Visibility = ViewStates.Visible;
			}
			else
			{
				linearLayoutEditAccount.Visibility = ViewStates.Gone;
			}
		}

		void CoinsAwarded(User aUser, int points, int aType)
		{
			this.RunOnUiThread(() =>
			{
			});
		}

		/// <summary>
		/// Login and logout share this handler because SetupUser reads IsLoggedIn itself to choose
		/// the layout.
		/// </summary>
		void LoginChanged(User aUser)
        {
			this.RunOnUiThread(() =>
			{
				SetupUser();
			});
		}

		void UserUpdated(User aUser)
		{
			this.RunOnUiThread(() =>
			{

				SetupUser();
			});
		}

		void PointsAwarded(User aUser, int points, int aType)
		{
			this.RunOnUiThread(() =>
			{
			   
			});
		}

		void NewRank(User aUser, int rank)
		{ 
			

		}
	}
}
