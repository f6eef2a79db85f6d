/*
 * Contracts between the shared core and the platform UI. The hud and each panel expose setters
 * that the core calls and events that the core subscribes to, so flows can drive screens without
 * knowing their views. Several panel interfaces are empty markers that the hud's factory methods
 * return.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CydeRio.UI.CoreV5;

namespace CydeRio.Core
{
	public interface IHud
	{
		void SetSection(string aSection);
	}

	public interface IMenu
	{
		event OnUserInput_Emtpy onLogin;
		event OnUserInput_Emtpy onLogout;
		event OnUserInput_Emtpy onViewAccount;
		void SetUser(User aUser);
	}

	/// <summary>
	/// The hud calls OnReturnToApp when the activity restarts while this panel is the current page.
	/// </summary>
	public interface ICustomPanel
	{
		void OnReturnToApp();
	}

	public interface IFeaturedPanel
	{
		void LoadFeatured();
	}

	public interface IContentPanel
	{
		void SetContent(Content aContent);
	}

	public interface IContentListPanel
	{
	}

	public interface ICreateContentPanel
	{
	}

	public interface IContentIteratorPanel
	{
		event OnUserInput_SelectString onViewUrl;
		void SetContentIterator(ContentIterator aContentIterator);
	}

	public interface IHelpPanel
	{
		event OnUserInput_Emtpy onClose;
	}

	public interface ILoginPanel
	{
		event OnUserInput_Login onLogin;
		event OnUserInput_Emtpy onCancel;
		event OnUserInput_SelectString onForgotPassword;
		event OnUserInput_Emtpy onRegister;
		event OnUserInput_SelectString onLoginWithFacebook;
	}

	public interface IForgotPasswordPanel
	{
		event OnUserInput_SelectString onResetWithEmail;
		event OnUserInput_Emtpy onCancel;
		void SetEmail(string aEmail);
	}

	/// <summary>
	/// onTakePicture carries the picture bytes, which the hud uploads as a JPEG user icon.
	/// </summary>
	public interface IUpdateUserPanel
	{
		event OnUserInput_SelectByteArray onTakePicture;
		void SetUser(User aUser);
		void SetUserIcon(User aUser);
	}

	public interface IViewUserPanel
	{
		event OnUserInput_Emtpy onCancel;
		void SetUser(User aUser);
	}

	public interface IViewMyNotificationsPanel
	{
		void SetNotifications(List<Notification> aNotifications);
	}

	public interface ILoadingPanel
	{
		void SetMessage(string aMessage);
	}

	public interface ILevelUpPanel
	{
		event OnUserInput_Emtpy onClose;
		event OnUserInput_Emtpy onStore;
		void SetLevel(int aLevel);
	}

	public interface IStoreListPanel
	{
	}

	public interface IStorePurchasePanel
	{
	}

	/// <summary>
	/// Returning true means the popup handled Back and stays open; returning false lets the hud
	/// hide it.
	/// </summary>
	public interface IBackablePopup
	{
		bool OnBackPressedInPopup();
	}

	public interface IThreadableChild
	{
		void SetThreadableParent(ThreadableListPanel aViewController);
	}

	/// <summary>
	/// ShowExplanation receives the permissions to request and a request code, which the hud sets
	/// to REQUEST_PHOTO_PERMISSION. The hud awaits PerformChoosePhoto but not PerformTakePhoto.
	/// </summary>
	public interface IPhotoPicker
	{
		void PerformTakePhoto();
		Task PerformChoosePhoto();
		void ShowExplanation(string title, string message, string[] permissions, int permissionRequestCode);
	}

	public interface IStringFragment
	{
		void SetString(string aResource, int aPosition);
	}

	public interface ICleanable
	{
		void CleanForDestruction();
	}
}
