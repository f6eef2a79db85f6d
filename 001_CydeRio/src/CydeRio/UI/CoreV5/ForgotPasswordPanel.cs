/*
 * A password-reset screen. SetContentView inflates the layout on the UI thread, and SetupUI then
 * finds the email field and the reset and cancel buttons by their tag constants and wires up their
 * handlers. Input leaves the screen only as events: the reset button raises onResetWithEmail with
 * the field's current text, and the cancel button and both back paths raise onCancel. SetEmail
 * pre-fills the field, so it only works after SetupUI has assigned mEditTextEmail.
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

    [Activity(Label = "Wake Up!")]
    public class ForgotPasswordPanel : Android.App.Activity, IForgotPasswordPanel, IBackablePopup
    {
        // Button Tags
        public const int EMAILTEXT = 10;
        public const int FORGOTBUTTON = 20;
        public const int CANCELBUTTON = 30;

        protected string mEmail;

        public const int FORGOTPASSWORDVIEW = 187;

        // Events
        public event OnUserInput_SelectString onResetWithEmail;
        public event OnUserInput_Emtpy onCancel;

        // Editables
        EditText mEditTextEmail;

        public void SetEmail(string aEmail)
        {
            mEmail = aEmail;
            // Needs mEditTextEmail assigned by SetupUI first; before that it is still null here.
            mEditTextEmail.Text = mEmail;
        }

        public override void SetContentView(int layoutResID)
        {
            CydeRio_Tools.RunOnUIThread(() =>
            {
                // base.SetContentView must come before SetupUI, because the tag lookups there
                // search the newly inflated view tree.
                base.SetContentView(layoutResID);
                this.SetupUI();
            });
        }

        protected virtual void SetupUI()
        {
            mEditTextEmail = BrateLin.Utils.CastedViewWithTag<EditText>(this, EMAILTEXT);
            mEditTextEmail.KeyPress += OnKeyPressed;

            // Set the button callbacks
            BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, CANCELBUTTON).Click += OnCancel;
            BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, FORGOTBUTTON).Click += OnReset;
        }

        public bool OnBackPressedInPopup()
        {
            if (this.onCancel != null)
            {
                this.onCancel();
            }

            // Returns true even when nothing is subscribed to onCancel.
            return true;
        }

        public override void OnBackPressed()
        {
            if (this.onCancel != null)
            { 
                this.onCancel(); 
            }
            
            // Parent is non-null only when this activity is embedded in a host activity;
            // standalone, back finishes it.
            if (this.Parent != null)
            {
                this.Parent.OnBackPressed();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected virtual void OnReset(object sender, EventArgs e)
        {
            if (this.onResetWithEmail != null)
            {
                // Sends the field's current text, which may differ from mEmail if the user edited
                // it after SetEmail.
                this.onResetWithEmail(mEditTextEmail.Text);
            }
        }

        protected virtual void OnCancel(object sender, EventArgs e)
        {
            if (this.onCancel != null)
            {
                this.onCancel();
            }
        }

        protected virtual void OnKeyPressed(object sender, View.KeyEventArgs e)
        {
            if (e != null)
            {
                // Enter only hides the soft keyboard. Any other key is marked unhandled so the
                // EditText still receives it as typing.
                if (e.KeyCode == (Keycode.Enter))
                {
                    InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Android.App.Activity.InputMethodService);
                    inputManager.HideSoftInputFromWindow(((EditText)sender).ApplicationWindowToken, HideSoftInputFlags.NotAlways);

                    return;
                }
                e.Handled = false;
            }
        }
    }
}
