using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using Android.App;
using Android.Content;
using Android.Preferences;
using BrateLin;
using Newtonsoft.Json.Linq;
using Solnetra;

namespace CydeRio.Core
{
	public abstract class CydeRio_App
	{
		public static CydeRio_App INSTANCE;

		public MainActivity hud;
		public string lastUrl;
		public string lastFullUrl;
		public NameValueCollection lastParams = new NameValueCollection();

		public event OnUserInput_SelectString onRecievedNotification;

		protected User mUser;
		protected CydeRio_Services mServices;
		protected UpdateableFlowController mFlowController = new UpdateableFlowController();

		public CydeRio_App()
		{
			INSTANCE = this;
		}

		public User currentUser
		{
			get { return mUser; }
		}

		// Called by the hud once the app exists: the user (restored from the preferences) and the services.
		public virtual void Setup()
		{
			CreateUser();
			mUser.onUserLogIn += OnUserChanged;
			mUser.onUserUpdated += OnUserChanged;
			mUser.onUserLogOut += OnUserChanged;
			CreateServices();
		}

		// The user is kept in the preferences, and the toolbar follows its avatar and count.
		protected virtual void OnUserChanged(User aUser)
		{
			SaveUserToPrefs();
			hud.OnNotificationsChanged(aUser);
		}

		// Called by the hud once its layout, menu and launch link are in place.
		public virtual void SetHud(MainActivity aHud)
		{
			hud = aHud;
			Authenticate();

			if (GetPrefData("help_shown") == null)
			{
				SetPrefData("help_shown", true);
				hud.ShowHelp();
			}

			NavigateToFirstUrl();
			OnSetupComplete();
		}

		protected virtual void CreateUser()
		{
			JToken lData = GetPrefData("user_object");
			mUser = lData != null ? new User(lData) : new User();
		}

		protected abstract void CreateServices();

		public abstract void OnSetupComplete();

		public abstract void Refresh();

		public void AddFlow(UpdateableFlow aFlow)
		{
			mFlowController.AddFlow(aFlow);
		}

		public virtual void Authenticate()
		{
			AddFlow(new AuthenticateFlow(mUser, mServices, OnAuthenticated, OnAuthenticationFailed));
		}

		protected virtual void OnAuthenticated()
		{
			LoadNotificationCount();
			RegisterDevice(null);
		}

		protected virtual void OnAuthenticationFailed()
		{
			mUser.LogOut();
		}

		// The preferences keep one JSON object under "user_data" (the user, the alarms, the help flag);
		// AlarmHelper reads and writes its alarms here too, also when no app is running.
		public static JToken GetPrefData(string aKey)
		{
			string lData = PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString("user_data", "NONE");
			if (lData == "NONE")
			{
				return null;
			}
			return JToken.Parse(lData)[aKey];
		}

		public static void SetPrefData(string aKey, JToken aValue)
		{
			ISharedPreferences lPrefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			string lData = lPrefs.GetString("user_data", "NONE");
			JObject lObject = lData == "NONE" ? new JObject() : JObject.Parse(lData);
			lObject[aKey] = aValue;
			lPrefs.Edit().PutString("user_data", lObject.ToString(Newtonsoft.Json.Formatting.None)).Commit();
		}

		public virtual void SaveUser()
		{
			SaveUserToPrefs();
		}

		public virtual void SaveUserToPrefs()
		{
			SetPrefData("user_object", mUser.ToJson());
		}

		// A launch link stored before start-up (Confg.APP_CUSTOMURL) is opened once, instead of the open url.
		public virtual void NavigateToFirstUrl()
		{
			string lUrl = Confg.APP_CUSTOMURL ?? Confg.APP_OPENURL;
			Confg.APP_CUSTOMURL = null;
			NavigateToUrl(lUrl);
		}

		// Routes: /1 featured, /2/{id} content, /3/{bucket}[/{tag}] content list,
		// /12/{name}[/{option}][?query] custom panel, /13/{iterator}[/{child}] track. Anything else, or no url, is ignored.
		public virtual void NavigateToUrl(string aUrl)
		{
			if (aUrl == null || !aUrl.StartsWith("/"))
			{
				return;
			}

			CydeRio_Tools.RunOnUIThread(() =>
			{
				string[] lUrl = aUrl.Split('?');
				lastFullUrl = aUrl;
				lastUrl = lUrl[0];
				lastParams = HttpUtility.ParseQueryString(lUrl.Length > 1 ? lUrl[1] : "");
				string[] lParts = lastUrl.Split('/');

				switch (lParts[1])
				{
					case "1":
						IFeaturedPanel lFeatured = hud.CreateAndShowFeaturedPanel();
						if (lFeatured != null)
						{
							lFeatured.LoadFeatured();
						}
						break;
					case "2":
						LoadContent(int.Parse(lParts[2]));
						break;
					case "3":
						hud.CreateAndShowContentListPanel(new List<string> { lParts[2] }, lParts.Skip(3).ToList(), lastUrl);
						break;
					case "12":
						hud.CreateAndShowCustomPanel(lParts[2], lParts.Length > 3 ? lParts[3] : null, lastParams);
						break;
					case "13":
						LoadContentIterator(int.Parse(lParts[2]), lParts.Length > 3 ? int.Parse(lParts[3]) : 0);
						break;
				}
			});
		}

		public virtual void LoadContent(int aContentId)
		{
			ShowLoadingPanel(Lang.LOADING);
			mServices.GetContent(aContentId, (Content aContent) =>
			{
				CydeRio_Tools.RunOnUIThread(() =>
				{
					HideLoadingPanel();
					List<string> lBuckets = aContent.Buckets.Select(b => b.Name).ToList();
					List<string> lTags = aContent.Tags.Select(t => t.Name).ToList();
					hud.CreateAndShowContentPanel(lBuckets, lTags, aContent).SetContent(aContent);
				});
			}, OnError);
		}

		// A track shows its items; /13/{iterator}/{child} opens the item at that position.
		protected virtual void LoadContentIterator(int aIteratorId, int aChildId)
		{
			ShowLoadingPanel(Lang.LOADING);
			mServices.GetContentIterator(aIteratorId, (ContentIterator aIterator) =>
			{
				CydeRio_Tools.RunOnUIThread(() =>
				{
					HideLoadingPanel();
					if (aChildId > 0)
					{
						LoadContent(aIterator.LinkedContent.Children.Find(c => c.ChildId == aChildId).Id);
						return;
					}
					IContentIteratorPanel lPanel = hud.CreateAndShowContentIteratorPanel();
					lPanel.onViewUrl -= NavigateToUrl;
					lPanel.onViewUrl += NavigateToUrl;
					lPanel.SetContentIterator(aIterator);
				});
			}, OnError);
		}

		public virtual void RequireLogin(Action aOnComplete)
		{
			hud.ShowLogin(aOnComplete);
		}

		public virtual void LoggedInWithFacebook()
		{
			RegisterDevice(null);
		}

		public virtual void ShowLoadingPanel(string aMessage)
		{
			hud.ShowLoadingPanel(aMessage);
		}

		public virtual void ChangeLoadingPanel(string aMessage)
		{
			hud.ShowLoadingPanel(aMessage);
		}

		public virtual void HideLoadingPanel(int aDelay = 0)
		{
			hud.HideLoadingPanel(aDelay);
		}

		public virtual void ChangeAndHideLoadingPanel(string aMessage, int aDelay)
		{
			ChangeLoadingPanel(aMessage);
			HideLoadingPanel(aDelay);
		}

		public void OnError(string aReason)
		{
			ChangeAndHideLoadingPanel(aReason, 3000);
		}

		public virtual void HideNavigationPanel()
		{
			hud.HideNavigationPanel();
		}

		public virtual void ViewUser(User aUser, CydeRio_Defaults.NOTIFICATION_TYPE aType, string aLink)
		{
			hud.ShowUser(aUser);
		}

		public virtual void Hud_OnHome()
		{
			NavigateToUrl(Confg.APP_OPENURL);
		}

		public virtual void Hud_OnNotifications()
		{
			hud.ShowNotifications();
		}

		public virtual void LoadNotificationCount()
		{
			mServices.GetNotificationCount((int aCount) =>
			{
				mUser.Notifications = aCount;
				hud.OnNotificationsChanged(mUser);
			}, (string aError) => { });
		}

		// Registers with the push SDK and hands its token to the API (aToken, when given, is sent instead).
		public virtual void RegisterDevice(string aToken)
		{
			Context lContext = Application.Context;
			PushManager lManager = PushManager.GetInstance(lContext);
			lManager.OnStartup(lContext);
			lManager.RegisterForPushNotifications();
			mServices.RegisterDevice(aToken ?? PushManager.GetPushToken(lContext), PushManager.GetSolnetraHWID(lContext), (string aStatus) => { }, (string aError) => { });
		}

		// A push arrived (the push SDK's broadcast, see MainActivity): the count is reloaded and the pages are told.
		public virtual void OnPushReceived(string aPush)
		{
			LoadNotificationCount();
			if (onRecievedNotification != null)
			{
				onRecievedNotification((string)JToken.Parse(aPush)["url"]);
			}
		}
	}
}
