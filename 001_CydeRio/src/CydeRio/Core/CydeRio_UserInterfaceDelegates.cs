/*
 * Delegates come in Show/Hide pairs: each Show delegate creates and returns a panel, and the
 * matching Hide delegate receives that same panel back to dismiss it.
 */
namespace CydeRio.Core
{
    public class CydeRio_UserInterfaceDelegates
    {
    }

    public delegate ILoginPanel OnShowUI_LoginPanel();
    public delegate void OnHideUI_LoginPanel(ILoginPanel aPanel);
    public delegate IForgotPasswordPanel OnShowUi_ForgotPasswordPanel();
    public delegate void OnHideUI_ForgotPasswordPanel(IForgotPasswordPanel aPanel);
    public delegate IHelpPanel OnShowUI_ShowHelp();
    public delegate void OnHideUI_HelpPanel(IHelpPanel aPanel);
    public delegate ILevelUpPanel OnShowUI_ShowLevelUp();
    public delegate void OnHideUI_LevelUpPanel(ILevelUpPanel aPanel);
}
