/*
 * Shows the help panel on Enter and waits for its close event. On close it unsubscribes, hands the
 * panel to the hide delegate and removes the flow. It then fires the optional onHelpFinished
 * callback. Exit only drops the user reference.
 */
using CydeRio.Core;

namespace CydeRio
{
    public class HelpFlow : UpdateableFlow
    {
        protected User mUser;
        protected IHelpPanel mHelpPanel;
        protected OnShowUI_ShowHelp mOnShowHelp;
        protected OnHideUI_HelpPanel mOnHideHelp;
        /// <summary>
        /// Public so callers can attach it after construction; it is skipped when null.
        /// </summary>
        public OnUserInput_Emtpy onHelpFinished;
        protected int mCount;

        public HelpFlow(User aUser, IHud aHud, OnShowUI_ShowHelp aOnShowHelp, OnHideUI_HelpPanel aOnHideHelp)
        {
            mUser = aUser;
            mOnShowHelp = aOnShowHelp;
            mOnHideHelp = aOnHideHelp;
        }

        override public void Enter()
        {
            OnShowHelpPanel();
        }

        virtual protected void OnShowHelpPanel()
        {
            mHelpPanel = mOnShowHelp();
            mHelpPanel.onClose += OnHideHelpPanel;
        }

        virtual protected void OnHideHelpPanel()
        {
            // Unsubscribing first means a repeated close event from the same panel cannot rerun
            // this handler.
            mHelpPanel.onClose -= OnHideHelpPanel;

            mOnHideHelp(mHelpPanel);
            mController.RemoveFlow(this);
            // Runs after RemoveFlow, so the listener sees the flow already removed.
            if (onHelpFinished != null)
            {
                onHelpFinished();
            }
        }

        override public void Exit()
        {
            mUser = null;
        }
    }
}
