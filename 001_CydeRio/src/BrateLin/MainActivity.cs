/*
 * Acts as the single host screen. Pages, popups and the side menu are child activities started
 * through LocalActivityManager, and their decor views are placed in the three containers of
 * activity_main. Subclasses supply the config, the app object and every CreateAndShow panel; this
 * class wires those panels into flows (login, forgot password, help) that the app object runs, and
 * hides them again with a slide-down. Methods that touch views marshal onto the main thread
 * through RunOnUiThread or posts, so callers may invoke them from network callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BrateLin.Activities;
using CydeRio;
using CydeRio.Core;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Solnetra;

namespace BrateLin
{
	// The hud: hosts the pages, the popups and the side menu as child activities of one activity group.
	public abstract class MainActivity : ActivityGroup, IHud
	{
		/// <summary>
		/// Request code given to the photo picker's permission explanation, for both the camera and
		/// the photo-library requests.
		/// </summary>
		public const int REQUEST_PHOTO_PERMISSION = 50;

		/// <summary>
		/// Assigned as the first step of OnCreate, so it points at the most recently created hud.
		/// </summary>
		public static MainActivity INSTANCE;

		/// <summary>
		/// Built in OnCreate as vertical slides measured in the view's own height, 300 ms each:
		/// slideUp moves from one height below into place, and slideDown moves from in place to one
		/// height below.
		/// </summary>
		public Animation slideUp;
		public Animation slideDown;

		protected CydeRio_App mApp;
		protected IMenu mMenu;
		protected Handler mHandler;
		protected LinearLayout mPageContainer;
		protected FrameLayout mPopupContainer;
		protected LinearLayout mMenuContainer;
		/// <summary>
		/// Id of the child activity now shown in the page container; OnRestart looks it up to tell
		/// that page.
		/// </summary>
		protected string mCurrentPageId;
		protected PushReceiver mPushReceiver;

		protected ILoadingPanel mLoadingPanel;
		/// <summary>
		/// Raised by each ShowLoadingPanel call, so a delayed hide can tell whether a newer panel
		/// was shown after the hide was scheduled.
		/// </summary>
		protected int mLoadingToken;
		protected IViewUserPanel mViewUserPanel;
		protected IUpdateUserPanel mAccountPanel;

		protected override void OnCreate(Bundle bundle)
		{
			// INSTANCE is set before any other step, so everything that runs during the rest of
			// OnCreate already sees this hud.
			INSTANCE = this;
			base.OnCreate(bundle);
			// Bound to the main looper, so the posted app start and the delayed loading-panel
			// hides run on the UI thread.
			mHandler = new Handler(Looper.MainLooper);

			// Both run before SetContentView, so neither of them can reach the containers or any
			// other view of the layout.
			SetConfig();
			SetApp();

			SetContentView(Resource.Layout.activity_main);
			mPageContainer = FindViewById<LinearLayout>(Resource.Id.pageContainer);
			mPopupContainer = FindViewById<FrameLayout>(Resource.Id.popupContainer);
			mMenuContainer = FindViewById<LinearLayout>(Resource.Id.menuContainer);

			slideUp = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 1, Dimension.RelativeToSelf, 0);
			slideUp.Duration = 300;
			slideDown = new TranslateAnimation(Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 1);
			slideDown.Duration = 300;

			// The menu is itself a child activity. Its decor view goes into the menu container,
			// and its activity object is fetched back by the same id to wire the events.
			mMenuContainer.AddView(GetViewFromIntent("HudActivity", typeof(HudActivity)));
			// The cast requires the activity registered as HudActivity to implement IMenu.
			mMenu = (IMenu)LocalActivityManager.GetActivity("HudActivity");
			mMenu.onLogin += () => { ShowLogin(null); };
			// Logging out acts on the app's current user; the menu learns of it only through that
			// user.
			mMenu.onLogout += () => { mApp.currentUser.LogOut(); };
			mMenu.onViewAccount += ShowAccount;
			mMenu.SetUser(mApp.currentUser);

			FindViewById<ImageButton>(Resource.Id.menuButton).Click += (sender, e) => {
				// The menu button toggles the menu container between visible and gone.
				mMenuContainer.Visibility = mMenuContainer.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
			};
			FindViewById<ImageButton>(Resource.Id.notificationsButton).Click += (sender, e) => { mApp.Hud_OnNotifications(); };

			mPushReceiver = new PushReceiver();
			// The filter is the package name plus PushReceiveEvent, the broadcast that
			// PushReceiver handles; OnDestroy unregisters it.
			RegisterReceiver(mPushReceiver, new IntentFilter(PackageName + "." + PushManager.PushReceiveEvent));

			OnAppCreated();
			// Only the launch intent is checked here. Links that arrive while the activity is
			// alive come through OnNewIntent.
			CheckWasLaunchedFromUrl(Intent);

			// The app starts (authentication, first page) once the activity is up; until then a launch
			// link is stored rather than opened.
			mHandler.Post(() => { mApp.SetHud(this); });
		}

		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			// A link that arrives while the activity is already running is checked the same way as
			// the launch intent.
			CheckWasLaunchedFromUrl(intent);
		}

		// Coming back to the app (after the browser, a share, ...) tells the current page.
		protected override void OnRestart()
		{
			base.OnRestart();
			// When the current page is not an ICustomPanel, the as-cast yields null and no page is
			// told.
			ICustomPanel lPanel = LocalActivityManager.GetActivity(mCurrentPageId) as ICustomPanel;
			if (lPanel != null)
			{
				lPanel.OnReturnToApp();
			}
		}

		protected override void OnDestroy()
		{
			UnregisterReceiver(mPushReceiver);
			base.OnDestroy();
		}

		// Back closes the top popup (a popup that handles back itself decides), then the menu.
		public override void OnBackPressed()
		{
			if (mPopupContainer.ChildCount > 0)
			{
				// Only the last-added child, which is the top popup, is considered.
				View lTop = mPopupContainer.GetChildAt(mPopupContainer.ChildCount - 1);
				IBackablePopup lPopup = lTop.Context as IBackablePopup;
				// A popup that is not an IBackablePopup is always hidden. One whose
				// OnBackPressedInPopup returns true stays open. Back is consumed in both cases.
				if (lPopup == null || !lPopup.OnBackPressedInPopup())
				{
					HidePanel(lTop, slideDown);
				}
				return;
			}

			// With no popup open, an open menu is closed before Back can leave the activity.
			if (mMenuContainer.Visibility == ViewStates.Visible)
			{
				HideNavigationPanel();
				return;
			}

			base.OnBackPressed();
		}

		protected abstract void SetConfig();

		protected abstract CydeRio_App CreateApp();

		/// <summary>
		/// The default builds the app through CreateApp and calls Setup on it at once.
		/// </summary>
		protected virtual void SetApp()
		{
			mApp = CreateApp();
			mApp.Setup();
		}

		public virtual void OnAppCreated()
		{
		}

		protected abstract void CheckWasLaunchedFromUrl(Intent incoming);

		public abstract void SetSection(string aString);

		public abstract void OnNotificationsChanged(User aUser);

		/// <summary>
		/// Starts the child activity under aId and returns its window's decor view for embedding in
		/// a container; LocalActivityManager.GetActivity with the same id yields the activity
		/// itself.
		/// </summary>
		public View GetViewFromIntent(string aId, Type aType)
		{
			return LocalActivityManager.StartActivity(aId, new Intent(this, aType)).DecorView;
		}

		/// <summary>
		/// Runs on the UI thread. It closes the menu, empties the page container so exactly one
		/// page is shown, and records aId for OnRestart.
		/// </summary>
		public virtual void ChangePage(View aView, string aId)
		{
			RunOnUiThread(() => {
				HideNavigationPanel();
				mPageContainer.RemoveAllViews();
				// A view can have only one parent and AddView throws for a view that already has
				// one, so the view is first detached from wherever it was.
				if (aView.Parent != null)
				{
					((ViewGroup)aView.Parent).RemoveView(aView);
				}
				mPageContainer.AddView(aView);
				mCurrentPageId = aId;
			});
		}

		public void ShowMessage(View aView)
		{
			ShowMessage(aView, null);
		}

		/// <summary>
		/// Popups stack: each new one is added on top in the frame container, and Back removes the
		/// last one first.
		/// </summary>
		public void ShowMessage(View aView, Animation aAnimation)
		{
			RunOnUiThread(() => {
				if (aView.Parent != null)
				{
					((ViewGroup)aView.Parent).RemoveView(aView);
				}
				mPopupContainer.AddView(aView);
				if (aAnimation != null)
				{
					aView.StartAnimation(aAnimation);
				}
			});
		}

		public void HidePanel(View aView)
		{
			HidePanel(aView, null);
		}

		// aView is the popup or any view inside it. It leaves after its slide, as on a device, so a popup that hides
		// itself and then hands Back to this activity is still seen here and the app stays open.
		public void HidePanel(View aView, Animation aAnimation)
		{
			// Posted to the popup container, so the search and the removal run on the UI thread
			// whatever thread the caller is on.
			mPopupContainer.Post(() => {
				View lPanel = aView;
				// Walks up from aView to the direct child of the popup container; for example, a
				// button inside a popup climbs to that popup's root view. If the chain ends
				// without reaching the container, lPanel becomes null and nothing is removed.
				while (lPanel != null && lPanel.Parent != mPopupContainer)
				{
					lPanel = lPanel.Parent as View;
				}
				if (lPanel != null)
				{
					if (aAnimation != null)
					{
						lPanel.StartAnimation(aAnimation);
					}
					mPopupContainer.RemoveView(lPanel);
				}
			});
		}

		/// <summary>
		/// aPanel must be an Activity, such as a panel returned by a CreateAndShow method. Its
		/// decor view is slid down and removed from the popup container.
		/// </summary>
		protected void HideActivity(object aPanel)
		{
			HidePanel(((Activity)aPanel).Window.DecorView, slideDown);
		}

		public void HideNavigationPanel()
		{
			RunOnUiThread(() => { mMenuContainer.Visibility = ViewStates.Gone; });
		}

		public void ShowLoadingPanel(string aMessage)
		{
			RunOnUiThread(() => {
				// The token is raised before the new panel is created, so a hide scheduled before
				// this call finds a different token when its delay ends.
				mLoadingToken++;
				mLoadingPanel = CreateAndShowLoadingPanel();
				mLoadingPanel.SetMessage(aMessage);
			});
		}

		// A panel shown again before the delay ends stays up.
		public void HideLoadingPanel(int aDelay)
		{
			RunOnUiThread(() => {
				// The token is read when the hide is requested. For example, a hide requested at
				// token 3 is followed by ShowLoadingPanel raising it to 4 before the delay ends,
				// so the delayed check fails.
				int lToken = mLoadingToken;
				mHandler.PostDelayed(() => {
					if (lToken == mLoadingToken && mLoadingPanel != null)
					{
						HideActivity(mLoadingPanel);
						// Clearing the field means a second delayed hide with the same token finds
						// no panel and does nothing.
						mLoadingPanel = null;
					}
				}, aDelay);
			});
		}

		public void ShowLogin(Action aOnLoginAction)
		{
			// aOnLoginAction is handed to the flow together with OnLoginComplete and OnRegister,
			// which both take an Action; the flow also gets the creators and hiders for its
			// panels.
			mApp.AddFlow(new LoginFlow(CreateAndShowLoginPanel, HideActivity, OnLoginComplete, OnRegister, aOnLoginAction, ShowForgotPassword, mApp, CydeRio_Services.INSTANCE));
		}

		protected virtual void OnLoginComplete(Action aOnLoginAction)
		{
			// A null action means that no follow-up runs after login.
			if (aOnLoginAction != null)
			{
				aOnLoginAction();
			}
		}

		// Accounts are created on the app's own login page.
		protected virtual void OnRegister(Action aOnLoginAction)
		{
			mApp.RequireLogin(aOnLoginAction);
		}

		protected virtual void ShowForgotPassword(string aEmail)
		{
			mApp.AddFlow(new ForgotPasswordFlow(CreateAndShowForgotPasswordPanel, HideActivity, mApp, CydeRio_Services.INSTANCE, aEmail));
		}

		public void ShowHelp()
		{
			mApp.AddFlow(new HelpFlow(mApp.currentUser, this, CreateAndShowHelpPanel, HideActivity));
		}

		public void ShowUser(User aUser)
		{
			mViewUserPanel = CreateAndShowViewUserPanel();
			// Removing before adding keeps exactly one HideUserPanel subscription, even when the
			// panel returned is one that is already wired.
			mViewUserPanel.onCancel -= HideUserPanel;
			mViewUserPanel.onCancel += HideUserPanel;
			mViewUserPanel.SetUser(aUser);
		}

		protected void HideUserPanel()
		{
			// Hides the user panel shown last, because each ShowUser overwrites mViewUserPanel.
			HideActivity(mViewUserPanel);
		}

		public void ShowNotifications()
		{
			// The panel is shown at once and filled when the notifications request answers; errors
			// go to the app's error handler.
			IViewMyNotificationsPanel lPanel = CreateAndShowNotificationsPanel();
			CydeRio_Services.INSTANCE.GetNotifications(lPanel.SetNotifications, mApp.OnError);
		}

		public void ShowAccount()
		{
			mAccountPanel = CreateAndShowAccountPanel();
			// Same remove-then-add pattern, so a reused panel uploads each picture only once.
			mAccountPanel.onTakePicture -= UploadUserIcon;
			mAccountPanel.onTakePicture += UploadUserIcon;
			mAccountPanel.SetUser(mApp.currentUser);
		}

		protected void UploadUserIcon(byte[] aJpeg)
		{
			// The loading panel is shown before the upload. On success it switches to a success
			// message and hides after 1000 ms, and then the account panel shows the new icon.
			mApp.ShowLoadingPanel(Lang.LOADING_UPLOADING);
			CydeRio_Services.INSTANCE.UploadUserIcon(aJpeg, (User aUser) => {
				mApp.ChangeAndHideLoadingPanel(Lang.LOADING_SUCCESS, 1000);
				// mAccountPanel is read when the upload answers, so the icon goes to the account
				// panel shown most recently.
				mAccountPanel.SetUserIcon(aUser);
			}, mApp.OnError);
		}

		public void OnShowMessagePopup(string aTitle, string aMessage, string aOk, string aCancel, string aUrl)
		{
			RunOnUiThread(() => {
				AlertDialog.Builder lBuilder = new AlertDialog.Builder(this);
				lBuilder.SetTitle(aTitle);
				lBuilder.SetMessage(aMessage);
				// OK navigates to aUrl; Cancel only closes the dialog.
				lBuilder.SetPositiveButton(aOk, (sender, e) => { mApp.NavigateToUrl(aUrl); });
				lBuilder.SetNegativeButton(aCancel, (sender, e) => { });
				lBuilder.Create().Show();
			});
		}

		public async void TryTakePhoto(IPhotoPicker aPicker)
		{
			// Only the camera permission is checked, although both camera and write-storage are
			// passed to the picker when it is missing.
			if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera) == PermissionStatus.Granted)
			{
				aPicker.PerformTakePhoto();
			}
			else
			{
				RunOnUiThread(() => {
					aPicker.ShowExplanation("Camera", "The camera is needed to take your picture.", new string[] { Manifest.Permission.Camera, Manifest.Permission.WriteExternalStorage }, REQUEST_PHOTO_PERMISSION);
				});
			}
		}

		public async void TryChoosePhoto(IPhotoPicker aPicker)
		{
			// When storage is not granted, the picker is given read-storage to request; the choice
			// itself is awaited.
			if (await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) == PermissionStatus.Granted)
			{
				await aPicker.PerformChoosePhoto();
			}
			else
			{
				RunOnUiThread(() => {
					aPicker.ShowExplanation("Photos", "Access to your photos is needed to choose your picture.", new string[] { Manifest.Permission.ReadExternalStorage }, REQUEST_PHOTO_PERMISSION);
				});
			}
		}

		public abstract IFeaturedPanel CreateAndShowFeaturedPanel();

		public abstract ICustomPanel CreateAndShowCustomPanel(string aOptionA, string aOptionB, NameValueCollection lastParams);

		public abstract IContentPanel CreateAndShowContentPanel(List<string> aBuckets, List<string> aTags, Content aContent);

		public abstract IContentListPanel CreateAndShowContentListPanel(List<string> aBuckets, List<string> aTags, string mCacheKey);

		public abstract ICreateContentPanel CreateAndShowContentCreatePanel(List<string> aBuckets, List<string> aTags);

		/// <summary>
		/// Default iterator page: starts ContentIteratorPanel under a fixed id, gives it the
		/// panel_track layout and a plain BaseCell, then makes it the current page.
		/// </summary>
		public virtual IContentIteratorPanel CreateAndShowContentIteratorPanel()
		{
			string ID_CONTENT_ITERATOR_PANEL = "ContentIteratorPanel";

			View ui = GetViewFromIntent(ID_CONTENT_ITERATOR_PANEL, typeof(ContentIteratorPanel));

			ContentIteratorPanel cPanel = (ContentIteratorPanel)LocalActivityManager.GetActivity(ID_CONTENT_ITERATOR_PANEL);
			// The layout is set from here after the activity has started, which replaces whatever
			// content the panel set up itself.
			cPanel.SetContentView(Resource.Layout.panel_track);
			cPanel.SetOptions(new BaseCell());

			ChangePage(ui, ID_CONTENT_ITERATOR_PANEL);
			return cPanel;
		}

		protected abstract ILoadingPanel CreateAndShowLoadingPanel();

		protected abstract IViewMyNotificationsPanel CreateAndShowNotificationsPanel();

		protected abstract IStoreListPanel CreateAndShowStoreListPanel();

		protected abstract IStorePurchasePanel CreateAndShowStorePurchasePanel();

		protected abstract IViewUserPanel CreateAndShowViewUserPanel();

		protected abstract IHelpPanel CreateAndShowHelpPanel();

		protected abstract IUpdateUserPanel CreateAndShowAccountPanel();

		protected abstract ILoginPanel CreateAndShowLoginPanel();

		protected abstract IForgotPasswordPanel CreateAndShowForgotPasswordPanel();

		public abstract List<SortType> GetSortListDelegate(List<string> aBuckets, List<string> aTags);

		public abstract void ProcessMessageDelegate(List<UserMessage> aMessages);

		// The push SDK broadcasts "<package>.PUSH_RECEIVE_EVENT" with the push's JSON when a push arrives.
		protected class PushReceiver : BroadcastReceiver
		{
			public override void OnReceive(Context context, Intent intent)
			{
				// The receiver goes through CydeRio_App.INSTANCE because, as a nested class, it
				// holds no reference to the activity or its mApp.
				CydeRio_App.INSTANCE.OnPushReceived(intent.GetStringExtra(PushManager.PushReceiveEvent));
			}
		}
	}
}
