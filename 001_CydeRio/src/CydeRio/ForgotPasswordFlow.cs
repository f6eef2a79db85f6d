/*
 * Shows the forgot-password panel, pre-filled with an email, and lets the user request a reset. On
 * reset it shows a loading message and asks the services to reset the email the panel supplies.
 * Success shows a confirmation and removes the flow; errors go to mApp.OnError and leave the panel
 * open. Exit unsubscribes both handlers and hands the panel to the destroy delegate, so Enter must
 * have run first.
 */
using System;

using CydeRio.Core;

namespace CydeRio
{
    public class ForgotPasswordFlow : UpdateableFlow
    {
        public OnShowUi_ForgotPasswordPanel mCreatePanel;
        public OnHideUI_ForgotPasswordPanel mDestroyPanel;
        protected Action mOnLoginAction;
        protected OnUserInput_SelectAction mOnLoginComplete;
        protected CydeRio_App mApp;
        protected CydeRio_Services mServices;
        protected string mEmail;
        protected IForgotPasswordPanel mPanel;

        public ForgotPasswordFlow(OnShowUi_ForgotPasswordPanel aCreatePanel, OnHideUI_ForgotPasswordPanel aDestroyPanel, CydeRio_App aApp, CydeRio_Services aServices, string aEmail)
        {
            mCreatePanel = aCreatePanel;
            mDestroyPanel = aDestroyPanel;
            mApp = aApp;
            mServices = aServices;
            mEmail = aEmail;
        }

        override public void Enter()
        {
            CydeRio_Tracker.TrackScreen("Forgot Password");

            // The panel comes from the create delegate and is kept, because Exit must unsubscribe
            // from this same instance.
            mPanel = mCreatePanel();
            mPanel.SetEmail(mEmail);

            mPanel.onCancel += ForgotPassword_OnCancel;
            mPanel.onResetWithEmail += ForgotPassword_OnReset;
        }

        override public void Exit()
        {
            mPanel.onCancel -= ForgotPassword_OnCancel;
            mPanel.onResetWithEmail -= ForgotPassword_OnReset;

            mDestroyPanel(mPanel);
        }

        virtual public void ForgotPassword_OnCancel()
        {
            mController.RemoveFlow(this);
        }

        virtual public void ForgotPassword_OnReset(string aEmail)
        {
            mApp.ShowLoadingPanel("Resetting Password");
            // Uses the email carried by the panel event, which may differ from the pre-filled
            // mEmail.
            mServices.ResetPassword(aEmail, OnReset_OnComplete, mApp.OnError);
        }
        virtual public void OnReset_OnComplete(string aMessage)
        {
            mApp.ChangeLoadingPanel("Password Reset!  Check Email!");
            // 3000 is passed so the confirmation stays visible after the panel goes.
            mApp.HideLoadingPanel(3000);

            // Reuses the cancel path so that success and cancel both leave through RemoveFlow.
            ForgotPassword_OnCancel();
        }
    }
}
