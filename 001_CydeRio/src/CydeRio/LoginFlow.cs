/*
 * Drives the login panel. Enter creates the panel and subscribes to five events. Credentials or a
 * Facebook token go to the services, with loading messages shown through mApp. Success destroys
 * the panel, notifies the app, tracks the event and passes the stored post-login action to the
 * completion callback before removing the flow. Errors show the reason and keep the panel for
 * another try. Cancel, register and forgot-password each remove the flow, the last two after
 * handing off. Exit unsubscribes, destroys the panel and nulls every field.
 */
using System;

using CydeRio.Core;

namespace CydeRio
{
    public class LoginFlow : UpdateableFlow
    {
        protected OnShowUI_LoginPanel mCreatePanel;
        protected OnHideUI_LoginPanel mDestroyPanel;
        /// <summary>
        /// Receives mOnLoginAction, so the action the login was meant to enable survives a switch
        /// to registration.
        /// </summary>
        protected OnUserInput_SelectAction mOnRegister;
        protected OnUserInput_SelectAction mOnLoginComplete;
        protected OnUserInput_SelectString mOnForgotPassword;
        /// <summary>
        /// Carried unchanged to whichever of completion or registration ends the flow; this class
        /// never invokes it.
        /// </summary>
        protected Action mOnLoginAction;
        protected CydeRio_App mApp;
        protected CydeRio_Services mServices;
        protected ILoginPanel mLoginPanel;

        /// <summary>
        /// Note the order: aOnLoginComplete comes before aOnRegister, and both take the same
        /// delegate type, so swapping them would still compile.
        /// </summary>
        public LoginFlow(OnShowUI_LoginPanel aCreatePanel, OnHideUI_LoginPanel aDestroyPanel, OnUserInput_SelectAction aOnLoginComplete, OnUserInput_SelectAction aOnRegister, System.Action aOnLoginAction, OnUserInput_SelectString aOnForgotPassword, CydeRio_App aApp, CydeRio_Services aServices)
        {
            mCreatePanel = aCreatePanel;
            mDestroyPanel = aDestroyPanel;
            mOnLoginComplete = aOnLoginComplete;
            mOnRegister = aOnRegister;
            mOnLoginAction = aOnLoginAction;
            mOnForgotPassword = aOnForgotPassword;
            mApp = aApp;
            mServices = aServices;
        }

        override public void Enter()
        {
            CydeRio_Tracker.TrackScreen("Login");

            mLoginPanel = mCreatePanel();

            mLoginPanel.onLogin += OnLogin_OnLogin;
            mLoginPanel.onCancel += OnLogin_OnCancel;
            mLoginPanel.onForgotPassword += OnLogin_OnForgotPassword;
            mLoginPanel.onRegister += OnLogin_OnRegister;
            mLoginPanel.onLoginWithFacebook += OnLogin_OnFacebookConnect;
        }

        /// <summary>
        /// Unsubscribes from the same panel instance Enter created before passing it to
        /// mDestroyPanel. After Exit every field is null, so no handler can run again.
        /// </summary>
        override public void Exit()
        {
            mLoginPanel.onLogin -= OnLogin_OnLogin;
            mLoginPanel.onCancel -= OnLogin_OnCancel;
            mLoginPanel.onRegister -= OnLogin_OnRegister;
            mLoginPanel.onForgotPassword -= OnLogin_OnForgotPassword;
            mLoginPanel.onLoginWithFacebook -= OnLogin_OnFacebookConnect;

            mDestroyPanel(mLoginPanel);

            mLoginPanel = null;
            mOnLoginComplete = null;
            mOnLoginAction = null;
            mOnRegister = null;
            mApp = null;
            mServices = null;
            mOnForgotPassword = null;
            mLoginPanel = null;
            mCreatePanel = null;
            mDestroyPanel = null;
        }

        virtual public void OnLogin_OnFacebookConnect(string aToken)
        {
            mApp.ShowLoadingPanel("Connecting");

            // Shares the completion and error handlers with password login, so both paths end the
            // same way.
            mServices.LoginWithFacebook(aToken, OnLogin_OnComplete, OnLogin_OnError);
        }
        virtual public void OnLogin_OnLogin(string aUsername, string aPassword)
        {
            mApp.ShowLoadingPanel("Logging In");

            mServices.Login(aUsername, aPassword, OnLogin_OnComplete, OnLogin_OnError);
        }

        virtual public void OnLogin_OnError(string aReason)
        {
            mApp.ChangeLoadingPanel(aReason);
            // 3000 is passed so the reason stays readable. The flow and panel stay active so the
            // user can retry.
            mApp.HideLoadingPanel(3000);
        }

        virtual public void OnLogin_OnComplete(User aUser)
        {
            mApp.ChangeLoadingPanel("Login Complete");
            mApp.HideLoadingPanel(1000);

            // The panel is destroyed here, before Exit runs.
            mDestroyPanel(mLoginPanel);
            // Called on every successful login, including username and password logins.
            mApp.LoggedInWithFacebook();
            CydeRio_Tracker.TrackEvent("User", "Login Complete", "Tap");
            // The flow is removed only when a completion callback exists; without one it stays
            // with mController after its panel is destroyed.
            if (mOnLoginComplete != null)
            {
                // Invoked before RemoveFlow, while mOnLoginAction has not yet been cleared.
                mOnLoginComplete(mOnLoginAction);
                mController.RemoveFlow(this);
            }
        }

        virtual public void OnLogin_OnCancel()
        {
            CydeRio_Tracker.TrackEvent("User", "Login Cancel", "Tap");
            mController.RemoveFlow(this);
        }

        virtual public void OnLogin_OnRegister()
        {
            // Called without a null check, so the register callback must be supplied. The handoff
            // happens before the flow removes itself.
            mOnRegister(mOnLoginAction);
            mController.RemoveFlow(this);
        }

        virtual public void OnLogin_OnForgotPassword(string aEmail)
        {
            // The email typed in the panel is forwarded before removal; this callback must also be
            // non-null.
            mOnForgotPassword(aEmail);
            mController.RemoveFlow(this);
        }
    }
}
