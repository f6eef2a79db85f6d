/*
 * An account-editing screen. SetContentView inflates the layout on the UI thread, SetupUI binds
 * the profile fields, notification checkbox, icon and three buttons by tag, and SetUser or
 * SetUserIcon later fill them from a User on the UI thread. Saving checks that the two
 * new-password fields match, then raises onUpdateUser with the field values. For a new profile
 * picture, the buttons hand this panel to MainActivity.INSTANCE as an IPhotoPicker.
 * PerformTakePhoto and PerformChoosePhoto fetch an image through the Media plugin,
 * LoadBitmapFromDisk decodes it, and UploadBitmap shrinks and JPEG-encodes it before raising
 * onTakePicture with the bytes.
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
    using Plugin.Media;
    using System.IO;
    using BrateLin;
    using Android;
    using Plugin.Media.Abstractions;
    using System.Threading.Tasks;
    using Plugin.Permissions.Abstractions;
    using Plugin.Permissions;

    [Activity(Label = "Wake Up!")]
    public class MyAccountPanel : Android.App.Activity, IUpdateUserPanel, IPhotoPicker
    {
        // IDs 
        public const int CHOOSEPHOTOBUTTON = 10;
        public const int TAKEPICTUREBUTTON = 20;
        public const int UPDATEINFORMATIONBUTTON = 30;
        public const int USERNAMELABEL = 40;
        public const int FIRSTNAMETEXT = 50;
        public const int EMAILTEXT = 60;
        public const int PASSWORDTEXT = 70;
        public const int CONFIRMPASSWORDTEXT = 80;
        public const int LASTNAMETEXT = 90;
        public const int ZIPTEXT = 100;
        public const int USERICON = 110;
        public const int REPLYNOTIFICATIONSSWITCH = 120;

        // Variables 
        protected User mUser;

        // UI Elements 
        protected ImageView mImageViewUser;
        protected TextView mTextViewUserName;

        // Buttons 
        protected LinearLayout mUpdateUserButton;
        protected LinearLayout mTakePictureButton;
        protected LinearLayout mChoosePictureButton;

        // TextFields 
        protected EditText mEditTextFirstName;
        protected EditText mEditTextLastName;
        protected EditText mEditTextEmail;
        protected EditText mEditTextEnterNewPassword;
        protected EditText mEditTextConfirmNewPassword;
        protected EditText mEditTextZip;

        // CheckBoxes 
        protected CheckBox mCheckBoxNotifications;

        // Callbacks 
        public event OnUserInput_UpdateUser onUpdateUser;
        public event OnUserInput_SelectByteArray onTakePicture;
        public event OnUserInput_SelectString onMergeWithFacebook;

        // Override 
        public override void SetContentView(int layoutResID)
        {
            CydeRio_Tools.RunOnUIThread(() =>
            {
                base.SetContentView(layoutResID);
                this.SetupUI();
            });
        }

        /// <summary>
        /// The body is empty: base.OnSaveInstanceState is not called, so nothing is written to
        /// outState.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void SetupUI()
        {
            // Set up references to the UI
            mImageViewUser = BrateLin.Utils.CastedViewWithTag<ImageView>(this, USERICON);
            mTextViewUserName = BrateLin.Utils.CastedViewWithTag<TextView>(this, USERNAMELABEL);
            mCheckBoxNotifications = BrateLin.Utils.CastedViewWithTag<CheckBox>(this, REPLYNOTIFICATIONSSWITCH);

            // Set up reference to the text fields
            mEditTextFirstName = BrateLin.Utils.CastedViewWithTag<EditText>(this, FIRSTNAMETEXT);
            mEditTextZip = BrateLin.Utils.CastedViewWithTag<EditText>(this, ZIPTEXT);
            mEditTextLastName = BrateLin.Utils.CastedViewWithTag<EditText>(this, LASTNAMETEXT);
            mEditTextEmail = BrateLin.Utils.CastedViewWithTag<EditText>(this, EMAILTEXT);
            mEditTextEnterNewPassword = BrateLin.Utils.CastedViewWithTag<EditText>(this, PASSWORDTEXT);
            mEditTextConfirmNewPassword = BrateLin.Utils.CastedViewWithTag<EditText>(this, CONFIRMPASSWORDTEXT);
            
            // Set up enter key calls for the text fields
            mEditTextFirstName.KeyPress += OnKeyPress;
            mEditTextLastName.KeyPress += OnKeyPress;
            mEditTextEmail.KeyPress += OnKeyPress;
            mEditTextEnterNewPassword.KeyPress += OnKeyPress;
            mEditTextConfirmNewPassword.KeyPress += OnKeyPress;
            mEditTextZip.KeyPress += OnKeyPress;

            // Set up reference to the buttons
            mUpdateUserButton = BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, UPDATEINFORMATIONBUTTON);
            mTakePictureButton = BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, TAKEPICTUREBUTTON);
            mChoosePictureButton = BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, CHOOSEPHOTOBUTTON);

            // Set up the button callbacks
            mUpdateUserButton.Click += OnSaveUser;
            mTakePictureButton.Click += OnTakePicture;
            mChoosePictureButton.Click += OnChosePicture;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Remove the button callbacks
            mUpdateUserButton.Click -= OnSaveUser;
            mTakePictureButton.Click -= OnTakePicture;
            mChoosePictureButton.Click -= OnChosePicture;
        }

        protected virtual void OnKeyPress(object sender, View.KeyEventArgs e)
        {
            if (e != null)
            {
                if (e.KeyCode == (Keycode.Enter))
                {
                    InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Android.App.Activity.InputMethodService);
                    inputManager.HideSoftInputFromWindow(((EditText)sender).ApplicationWindowToken, HideSoftInputFlags.NotAlways);

                    return;
                }
                // Keys other than Enter are marked unhandled so the field still receives typed
                // characters; Enter returns before reaching this line.
                e.Handled = false;
            }   
        }
    
        protected virtual void SetupUser()
        {
            // The heading shows first and last name separated by one space; for example, Jane and
            // Doe give "Jane Doe".
            this.mTextViewUserName.Text = string.Format("{0} {1}", mUser.Firstname, mUser.Lastname);
            
            mEditTextFirstName.Text = mUser.Firstname;
            mEditTextLastName.Text = mUser.Lastname;
            mEditTextEmail.Text = mUser.Email;
            mEditTextZip.Text = mUser.Zip;

            mCheckBoxNotifications.Checked = mUser.ReceiveReplyToNotification;

            // 60 dp is converted to pixels for the current screen density, so the square icon
            // keeps its physical size across densities.
            int myImageSize = BrateLin.AndroidTools.DpToPixels(60);
            
            Picasso.With(MainActivity.INSTANCE.BaseContext)
                   .Load(ProjectMainActivity.GetImageUrl(mUser.Icon))
                   .Transform(new RoundedCornersTransformation(30))
                   .Resize(myImageSize, myImageSize) // fixes centerCrop
                   .CenterCrop()
                   .Into(mImageViewUser);
        }

        protected virtual async void OnChosePicture(object sender, EventArgs e)
        {
            // Hands the work to MainActivity.INSTANCE, passing this panel as the IPhotoPicker;
            // nothing here is awaited.
            MainActivity.INSTANCE.TryChoosePhoto(this);
        }

        protected virtual async void OnTakePicture(object sender, EventArgs e)
        {
            MainActivity.INSTANCE.TryTakePhoto(this);
        }

        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        public void ShowExplanation(string title, string message, string[] permissions, int permissionRequestCode)
        {
            // Permissions are requested only when Ok is tapped. The request is made on
            // MainActivity.INSTANCE, so the permission result is delivered to that activity rather
            // than to this panel.
            var builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetPositiveButton("Ok", (obj, args) =>
            {
                Android.Support.V4.App.ActivityCompat.RequestPermissions(MainActivity.INSTANCE, permissions, permissionRequestCode);
            });

            builder.Create().Show();
        }

        public async void PerformTakePhoto()
        {
            var cameraMedia = CrossMedia.Current;

            // The capture is also saved to the device album, in directory CH with the file name
            // PictureCapture.jpg.
            var storeCameraMediaOptions = new StoreCameraMediaOptions()
            {
                SaveToAlbum = true,
                Directory = "CH",
                Name = "PictureCapture.jpg",
            };


            var mediaFile = await cameraMedia.TakePhotoAsync(storeCameraMediaOptions);

            // A null result, meaning no photo came back, ends the method without uploading
            // anything.
            if (mediaFile != null)
            {
                this.LoadBitmapFromDisk(mediaFile.Path);
            }
        }

        public async Task PerformChoosePhoto()
        {
            // Same flow as PerformTakePhoto but from the gallery. Unlike it, this returns a Task,
            // so callers can await the pick, though not the decoding and upload started
            // afterwards.
            var mediaFile = await CrossMedia.Current.PickPhotoAsync();

            if (mediaFile != null)
            {
                this.LoadBitmapFromDisk(mediaFile.Path);
            }
        }

        public async void LoadBitmapFromDisk(string aPath)
        {
            // LoadLargeImage may yield null, in which case nothing is uploaded.
            Bitmap loadedBitmap = await AndroidTools.LoadLargeImage(aPath);
            if (loadedBitmap != null)
            {
                this.UploadBitmap(loadedBitmap);
            }
        }

        public void UploadBitmap(Bitmap aBitmap)
        {
            // The bitmap is resized with targets 800 and 800, then JPEG-encoded at quality 60 into
            // an in-memory stream whose bytes become the payload.
            Bitmap resizedBitmap = AndroidTools.GetResizedBitmap(aBitmap, 800, 800);
            MemoryStream stream = new MemoryStream();
            resizedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 60, stream);
            byte[] bitmapData = stream.ToArray();

            // The bytes are sent only if onTakePicture has a subscriber; otherwise the encoded
            // image is dropped.
            if (bitmapData != null && this.onTakePicture != null)
            {
                this.onTakePicture(bitmapData);
            }
        }

        protected virtual void OnSaveUser(object sender, EventArgs e)
        {
            // String != compares by value, so only identical text passes. Two empty fields match,
            // and the save goes ahead with an empty password.
            if (mEditTextEnterNewPassword.Text != mEditTextConfirmNewPassword.Text)
            {
                var builder = new Android.App.AlertDialog.Builder(this);
                builder.SetTitle("Passwords Do Not Match");
                builder.SetMessage("");
                // The dialog has an empty message and its Okay button just closes it; the method
                // then returns without raising onUpdateUser.
                builder.SetNegativeButton("Okay", (zsender, args) => { return; });
                builder.Create().Show();

                return;
            }

            if (this.onUpdateUser != null)
            {
                // The email text fills both the third and fifth arguments, and the last argument
                // is null. The checkbox state is sent as lowercase text: true.ToString() gives
                // "True", which is lowered to "true".
                this.onUpdateUser(mEditTextFirstName.Text, mEditTextLastName.Text, mEditTextEmail.Text, mEditTextZip.Text, mEditTextEmail.Text, mEditTextEnterNewPassword.Text, mCheckBoxNotifications.Checked.ToString().ToLower(), null);
            }
        }

        protected virtual void SetupUserIcon()
        {
            int myImageSize = BrateLin.AndroidTools.DpToPixels(60);
            
            // Same Picasso chain as in SetupUser, reloading only the icon and leaving the text
            // fields alone.
            Picasso.With(MainActivity.INSTANCE.BaseContext)
                   .Load(ProjectMainActivity.GetImageUrl(mUser.Icon))
                   .Transform(new RoundedCornersTransformation(30))
                   .Resize(myImageSize, myImageSize) // fixes centerCrop
                   .CenterCrop()
                   .Into(mImageViewUser);
        }

        public virtual void SetUser(User aUser)
        {
            // mUser is set on the calling thread before the UI work is queued, so SetupUser reads
            // the new user. Views must be changed on the UI thread, hence RunOnUIThread, and
            // SetupUI must already have bound them.
            mUser = aUser;
            CydeRio_Tools.RunOnUIThread(() =>
            {
                SetupUser();
            });
        }

        public virtual void SetUserIcon(User aUser)
        {
            // Same pattern as SetUser, but only the picture is refreshed.
            mUser = aUser;
            CydeRio_Tools.RunOnUIThread(() =>
            {
                SetupUserIcon();
            });
        }
    }
}
