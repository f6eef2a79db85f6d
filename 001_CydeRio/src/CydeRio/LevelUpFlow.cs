/*
 * Shows a level-up panel set to the user's Rank. Closing hides the panel and removes the flow.
 * Choosing the store does the same but calls the go-to-store callback between hiding and removal.
 * Both handlers unsubscribe from both events first, so whichever fires first ends the panel's
 * handling. Exit clears the stored references.
 */
using CydeRio.Core;

namespace CydeRio
{
    public class LevelUpFlow : UpdateableFlow
    {
        protected User mUser;
        protected ILevelUpPanel mPanel;
        protected OnShowUI_ShowLevelUp mOnShowPanel;
        protected OnHideUI_LevelUpPanel mOnHidePanel;
        protected OnUserInput_Emtpy mOnGoToStore;

        public LevelUpFlow(User aUser, OnUserInput_Emtpy aOnGoToStore, OnShowUI_ShowLevelUp aOnShowPanel, OnHideUI_LevelUpPanel aOnHidePanel)
        {
            mUser = aUser;
            mOnShowPanel = aOnShowPanel;
            mOnHidePanel = aOnHidePanel;
            mOnGoToStore = aOnGoToStore;
        }

        override public void Enter()
        {
            OnShowPanel();
        }

        virtual protected void OnShowPanel()
        {
            mPanel = mOnShowPanel();
            // Rank must already hold the new level when Enter runs.
            mPanel.SetLevel(mUser.Rank);

            mPanel.onClose += OnHidePanel;
            mPanel.onStore += OnGoToStore;
        }

        virtual protected void OnHidePanel()
        {
            mPanel.onClose -= OnHidePanel;
            mPanel.onStore -= OnGoToStore;

            mOnHidePanel(mPanel);
            mController.RemoveFlow(this);
        }

        virtual protected void OnGoToStore()
        {
            mPanel.onClose -= OnHidePanel;
            mPanel.onStore -= OnGoToStore;

            mOnHidePanel(mPanel);
            // Called without a null check, so aOnGoToStore must be non-null. It runs after the
            // panel is hidden but before the flow is removed.
            mOnGoToStore();
            mController.RemoveFlow(this);
        }

        /// <summary>
        /// mOnHidePanel is not cleared here, unlike the other delegates.
        /// </summary>
        override public void Exit()
        {
            mUser = null;
            mPanel = null;
            mOnShowPanel = null;
            mOnGoToStore = null;
        }
    }
}
