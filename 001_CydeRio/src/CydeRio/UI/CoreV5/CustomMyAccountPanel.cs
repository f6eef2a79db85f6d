/*
 * Native-widget account editor built on MyAccountPanel. It adds description and address fields,
 * stored as user dimension values 3 and 4, hides two headings, and applies the regular font to its
 * labels and inputs. SetupUI finds the added fields, and SetupUser fills them from mUser.
 * OnSaveUser checks that the two new-password fields match, then calls UpdateUser. UpdateUser
 * replaces unchanged values with null before calling the account service. The success and error
 * callbacks both refresh the form from mUser and hide the loading panel after 2000.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.Res;
using CydeRio.Core;
using Android.Widget;
using Android.Media;
using Android.Graphics;
using Android.Views;

using BrateLin;


namespace CydeRio.UI.CoreV5
{
    [Activity(Label = "Wake Up!")]
    public class CustomMyAccountPanel : MyAccountPanel
    {
        /// <summary>
        /// Dimension keys for the user's stored values; they are separate from the view tags below.
        /// </summary>
        public const int META_MYDESCRIPTION = 3;
        public const int META_MYADDRESS = 4;

        protected CheckBox plansSwitch;
        protected CheckBox groupsSwitch;
        /// <summary>
        /// View tags passed to CastedViewWithTag to find the two extra EditTexts.
        /// </summary>
        public const int TEXTAREA_MYDESCRIPTION = 1000;
        public const int TEXTFIELD_MYADDRESS = 1001;
        protected EditText myDescription;
        protected EditText myAddress;

        protected override void SetupUI()
        {
            base.SetupUI();

            // SetupUser writes to these two fields, so they must be assigned before it runs.
            myDescription = Utils.CastedViewWithTag<EditText>(this, CustomMyAccountPanel.TEXTAREA_MYDESCRIPTION);
            myAddress = Utils.CastedViewWithTag<EditText>(this, CustomMyAccountPanel.TEXTFIELD_MYADDRESS);

            FindViewById<TextView>(Resource.Id.textViewBusinessCardTitle).Visibility = ViewStates.Gone;
            FindViewById<TextView>(Resource.Id.textViewChangePassword).Visibility = ViewStates.Gone;

            myAddress.Typeface = ProjectMainActivity.FONT_REGULAR;
            myDescription.Typeface = ProjectMainActivity.FONT_REGULAR;

            mEditTextFirstName.Typeface = ProjectMainActivity.FONT_REGULAR;
            mEditTextZip.Typeface = ProjectMainActivity.FONT_REGULAR;
            mEditTextLastName.Typeface = ProjectMainActivity.FONT_REGULAR;
            mEditTextEmail.Typeface = ProjectMainActivity.FONT_REGULAR;
            mEditTextEnterNewPassword.Typeface = ProjectMainActivity.FONT_REGULAR;
            mEditTextConfirmNewPassword.Typeface = ProjectMainActivity.FONT_REGULAR;

            FindViewById<TextView>(Resource.Id.textViewHowOthersContact).Typeface = ProjectMainActivity.FONT_REGULAR;
            FindViewById<TextView>(Resource.Id.textViewPersonalInformation).Typeface = ProjectMainActivity.FONT_REGULAR;
            FindViewById<TextView>(Resource.Id.textViewChangeEmailNotifications).Typeface = ProjectMainActivity.FONT_REGULAR;
        }

        protected override void SetupUser()
        {
            base.SetupUser();

            // Loads the two extra fields from the user's dimension values, keyed 3 and 4.
            myDescription.Text = mUser.GetDimensionValue(META_MYDESCRIPTION);
            myAddress.Text = mUser.GetDimensionValue(META_MYADDRESS);
        }

        protected override void OnSaveUser(object sender, EventArgs e)
        {

            // A plain string comparison, so two empty fields count as matching and the save goes
            // ahead.
            if (mEditTextEnterNewPassword.Text != mEditTextConfirmNewPassword.Text)
            {

                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("Passwords Do Not Match");
                // The dialog has a title and an empty message body; its only button closes it.
                builder.SetMessage("");
                builder.SetNegativeButton("Okay", (zsender, args) => { });
                builder.Create().Show();

            }
            else
            {

                // The notification checkbox is sent as the text "true" or "false", not as a bool.
                string lReceiveReplies = "true";
                if (!mCheckBoxNotifications.Checked)
                {
                    lReceiveReplies = "false";
                }

                Dictionary<int, string> lDimensions = new Dictionary<int, string>();
                lDimensions.Add(META_MYDESCRIPTION, myDescription.Text);
                lDimensions.Add(META_MYADDRESS, myAddress.Text);

                // Company, phone, address, city and state are sent as empty strings. The email
                // goes in both as the email and as the username, and the new-password text, which
                // may be empty, goes as the password.
                UpdateUser(mEditTextFirstName.Text, mEditTextLastName.Text, mEditTextEmail.Text, "", "", "", "", "", mEditTextZip.Text, mEditTextEmail.Text, mEditTextEnterNewPassword.Text, lReceiveReplies, lDimensions);
            }
        }

        public virtual void UpdateUser(string aFirstname, string aLastname, string aEmail,
                                        string aCompany, string aPhone, string aAddress, string aCity, string aState, string aZip, string aUsername,
                                        string aPassword = null,
            string aReceiveReplytoComments = null,
            Dictionary<int, string> aDimensions = null)
        {

            // The loading panel stays up until one of the two callbacks hides it.
            CydeRio_App.INSTANCE.ShowLoadingPanel(Lang.LOADING_UPDATING);

            // Each value equal to the stored one becomes null. For example, if the first name is
            // unchanged as "Ann", null is sent in its place. Zip, username, password and
            // dimensions are not compared and are sent as given.
            if (aFirstname == mUser.Firstname) { aFirstname = null; }
            if (aLastname == mUser.Lastname) { aLastname = null; }
            if (aEmail == mUser.Email) { aEmail = null; }
            if (aCompany == mUser.Company) { aCompany = null; }
            if (aPhone == mUser.Phone) { aPhone = null; }
            if (aAddress == mUser.Address) { aAddress = null; }
            if (aCity == mUser.City) { aCity = null; }
            if (aState == mUser.State) { aState = null; }

            // The stored PasswordMD5 is sent along with the update, whatever the new password is.
            CydeRio_Services.INSTANCE.UpdateAccount(aFirstname, aLastname, aEmail, aCompany, aPhone, aAddress, aCity, aState, aZip,
                                                       aPassword, mUser.PasswordMD5, aReceiveReplytoComments, aDimensions,
                                                       UserPanel_OnUpdateComplete, User_OnError);
        }

        public virtual void UserPanel_OnUpdateComplete(User aUser)
        {
            CydeRio_Tracker.TrackEvent("Interaction", "Save", "Tap");
            CydeRio_App.INSTANCE.ChangeLoadingPanel("Account Updated");
            // Refreshes the form from mUser, not from the aUser passed in.
            SetUser(mUser);
            CydeRio_App.INSTANCE.HideLoadingPanel(2000);
        }

        public virtual void User_OnError(string aReason)
        {
            // The failure reason is shown in the loading panel, the form is reset from mUser, and
            // the panel is hidden after 2000.
            CydeRio_App.INSTANCE.ChangeLoadingPanel(aReason);
            SetUser(mUser);
            CydeRio_App.INSTANCE.HideLoadingPanel(2000);
        }
    }
}
