/*
 * A login screen. SetContentView inflates the layout on the UI thread, and SetupUI then wires the
 * login, register, forgot-password and cancel buttons, finds the username and password fields and
 * restores a remembered email. Each user action leaves as an event (onLogin, onRegister,
 * onForgotPassword, onCancel, onLoginWithFacebook) for a subscriber to handle. The remember-me
 * state is kept in CydeRio_App.INSTANCE.currentUser.AppData under the key remember_me_email.
 * SetupUI reads it to pre-fill the username, and OnLogin writes or removes it according to the
 * checkbox, then saves the user.
 */
namespace CydeRio.UI.CoreV5
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Square.Picasso;
    using Java.Lang;
    using CydeRio.Core;
    using BrateLin;

    [Activity(Label = "Wake Up!")]
    public class LoginPanel : Android.App.Activity, ILoginPanel, IBackablePopup
    {
        // Login 1....
        public const int LOGINBUTTON = 10;  
        public const int LOGINTEXT = 11;

        // Register 2... 
        public const int REGISTERBUTTON = 20;
        public const int REGISTERTEXT = 21;

        // Forgot Password  3....
        public const int FORGOTPASSWORDBUTTON = 30;
        public const int FORGOTPASSWORDTEXT = 31;

        // Cancel 4....
        public const int CANCELBUTTON = 40; 
        public const int CANCELTEXT = 41;

        // Overall view
        public const int LOGINVIEW = 50;

        // checkbox
        public const int REMEMBERMESWITCH = 62;

        // Textviews
        public const int USERNAMETEXT = 60;
        public const int PASSWORDTEXT = 70;

        // Login Fields
        protected EditText mEditTextUsername;
        protected EditText mEditTextPassword;

        // CallBacks 
        public event OnUserInput_SelectString onForgotPassword;
        public event OnUserInput_Login onLogin;
        public event OnUserInput_Emtpy onCancel;
        public event OnUserInput_Emtpy onRegister;
        public event OnUserInput_SelectString onLoginWithFacebook;

        /// <summary>
        /// Called from outside with a token, which it passes unchanged to any onLoginWithFacebook
        /// subscribers.
        /// </summary>
        public virtual void LoginWithFacebook(string aToken)
        {
            if (this.onLoginWithFacebook != null)
            {
                this.onLoginWithFacebook(aToken);
            }
        }

        // Overrides
        public override void SetContentView(int layoutResID)
        {
            CydeRio_Tools.RunOnUIThread(() =>
            {
                base.SetContentView(layoutResID);
                // Runs only after base.SetContentView, so the tagged views exist when SetupUI
                // looks for them.
                this.SetupUI();
            });
        }

        // Member Functions
        protected virtual void SetupUI()
        {
            // Setting up the button callbacks
            BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, LOGINBUTTON).Click += OnLogin;
            BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, REGISTERBUTTON).Click += OnCreateAccount;
            BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, FORGOTPASSWORDBUTTON).Click += OnForgotPassword;
            BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, CANCELBUTTON).Click += OnCancel;
            
            mEditTextUsername = BrateLin.Utils.CastedViewWithTag<EditText>(this, USERNAMETEXT);
            mEditTextPassword = BrateLin.Utils.CastedViewWithTag<EditText>(this, PASSWORDTEXT);

            // These FindViewById calls replace the results of the tag lookups just above. The
            // fields actually used are the ones with resource ids UserID and Password.
            mEditTextUsername = this.FindViewById<EditText>(Resource.Id.UserID);
            mEditTextPassword = this.FindViewById<EditText>(Resource.Id.Password);

            string rememberMeEmail = (string)CydeRio_App.INSTANCE.currentUser.AppData["remember_me_email"];
            
            // Remember-me is restored only when an email is stored: the email is copied into the
            // username field, and the checkbox, if the layout has one, is ticked to match.
            if (rememberMeEmail != null)
            {
                mEditTextUsername.Text = rememberMeEmail;
                CheckBox rememberMe = BrateLin.Utils.CastedViewWithTag<CheckBox>(this, REMEMBERMESWITCH);

                if (rememberMe != null)
                {
                    rememberMe.Checked = true;
                }
            }
        }

        public bool OnBackPressedInPopup()
        {
            if (this.onCancel != null)
            {
                this.onCancel();
            }

            // Returns true whether or not onCancel has subscribers.
            return true;
        }

        public override void OnBackPressed()
        {
            if (this.onCancel != null)
            {
                this.onCancel();
            }
            
            // Parent is set only when this activity is hosted inside another one, and the back
            // press is handed on to that host; standalone, back finishes it.
            if (this.Parent != null)
            {
                this.Parent.OnBackPressed();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected virtual void OnLogin(object sender, EventArgs e)
        {
            CheckBox rememberMe = BrateLin.Utils.CastedViewWithTag<CheckBox>(this, REMEMBERMESWITCH);
            
            // With no checkbox in the layout, the stored email is left untouched. Otherwise,
            // checked stores the current username and unchecked deletes the key, and each case
            // calls SaveUser so the choice persists.
            if (rememberMe != null)
            {
                if (rememberMe.Checked)
                {
                    CydeRio_App.INSTANCE.currentUser.AppData["remember_me_email"] = mEditTextUsername.Text;
                    CydeRio_App.INSTANCE.SaveUser();
                }
                else
                {
                    CydeRio_App.INSTANCE.currentUser.AppData.Remove("remember_me_email");
                    CydeRio_App.INSTANCE.SaveUser();
                }
            }

            // hide keyboard
            InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Android.App.Activity.InputMethodService);
            // Both fields share one window, so using the password field's token closes the
            // keyboard whichever field had focus.
            inputManager.HideSoftInputFromWindow(mEditTextPassword.ApplicationWindowToken, HideSoftInputFlags.NotAlways);
            
            // Raised after the remember-me state is saved, with the raw text of both fields.
            this.onLogin(mEditTextUsername.Text, mEditTextPassword.Text);
        }
        
        protected virtual void OnCreateAccount(object sender, EventArgs e)
        {
            if (this.onRegister != null)
            {
                this.onRegister();
            }
        }

        protected virtual void OnForgotPassword(object sender, EventArgs e)
        {
            if (this.onForgotPassword != null)
            {
                // Passes whatever is in the username field, whether empty or not.
                this.onForgotPassword(mEditTextUsername.Text);
            }
        }

        protected virtual void OnCancel(object sender, EventArgs e)
        {
            if (this.onCancel != null)
            {
                this.onCancel();
            }
        }
    }
}
