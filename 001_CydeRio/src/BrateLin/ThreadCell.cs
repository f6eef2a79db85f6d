/*
 * Draws one comment of a threaded discussion and routes taps on it. DrawCell caches the row's
 * child views in a ThreadViewHolder stored in the row's Tag and points that holder at the current
 * CHThread. It also sets the holder as the Tag of each tappable child, so the click handlers can
 * read the thread back from the sender. The thread's parent, children and author decide three
 * things: whether a Reply button, a Previous Replies button or neither is shown, whether edit and
 * delete appear, and how far the row is indented. Reply, view-replies, edit and delete taps are
 * raised as events; like and author taps are handled here through the app instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using CydeRio.Core;
using Square.Picasso;

namespace BrateLin
{
    public class ThreadCell : BaseCell
    {
        protected Dictionary<View, CHThread> mItems;
        /// <summary>
        /// Each event receives the thread of the tapped row. If no handler is subscribed, the tap
        /// does nothing.
        /// </summary>
        public event OnUserInput_SelectCHThread onReply;
        public event OnUserInput_SelectCHThread onViewReplies;
        public event OnUserInput_SelectCHThread onEdit;
        public event OnUserInput_SelectCHThread onDelete;


        public ThreadCell()
            : base()
        {
            mItems = new Dictionary<View, CHThread>();
        }

        /// <summary>
        /// Destroy replaces the map with an empty one before the base teardown runs.
        /// </summary>
        public override void Destroy()
        {
            mItems = new Dictionary<View, CHThread>();
            base.Destroy();
        }

        public override void DrawCell(View aCell, CHThread mThread)
        {
            bool hasParent = false;
            bool isUser = false;
            bool hasChildThreads = false;
            bool hasReplyButton = false;
            bool isLast= mThread.IsLast;

            // FindViewById runs only the first time a row view is drawn. Later draws of the same
            // view read the cached views from its Tag.
            ThreadViewHolder vh = aCell.Tag as ThreadViewHolder;
            if (vh == null)
            {
                vh = new ThreadViewHolder();

                vh.textViewComment = aCell.FindViewById<TextView>(Resource.Id.textView_content);
                vh.textViewUserName = aCell.FindViewById<TextView>(Resource.Id.textView_username);
                vh.imageViewUser = aCell.FindViewById<ImageView>(Resource.Id.imageUser);
                vh.linearLayoutButton = aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_button);
                vh.linearLayoutAuthoringContainer = aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_authoringContainer);
                vh.linearLayoutHonored = aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_honored);
                vh.linearLayoutCommentContainer = aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_commentContainer);
                vh.textViewButtonText = aCell.FindViewById<TextView>(Resource.Id.textView_buttonText);
                vh.textViewNumLikes = aCell.FindViewById<TextView>(Resource.Id.textView_numLikes);
                vh.textViewDelete = aCell.FindViewById<TextView>(Resource.Id.textView_delete);
                vh.textViewEdit = aCell.FindViewById<TextView>(Resource.Id.textView_edit);
                aCell.Tag = vh;
            }


            // The holder's thread is replaced on every draw, so handlers on a reused row act on
            // the thread now shown rather than the one drawn before.
            vh.thread = mThread;

            // Parent 0 marks a top-level comment. Any other value makes this a reply, which is
            // indented and gets no automatic Reply button.
            if (mThread.Parent != 0) // Don't allow reply if this is a reply thread
            {
                hasParent = true;
            }

            // Is this the user who made the comment?
            if (mThread.Author.Id == CydeRio_App.INSTANCE.currentUser.Id)
            {
                isUser = true;
            }

            // When more children are reported than have been loaded, the button offers the hidden
            // ones instead of Reply.
            if (mThread.NumChildren > mThread.Children.Count) // More child threads than are in our list
            {
                hasChildThreads = true;
                hasReplyButton = false;
            }

            // The last thread always gets Reply, which overrides the previous-replies case above.
            if (isLast)
            {
                hasReplyButton = true;
                hasChildThreads = true;
            }

            // A top-level comment with no loaded replies also gets Reply.
            if (mThread.Children.Count == 0 && !hasParent) // Last thread has a reply button
            {
                hasReplyButton = true;
                hasChildThreads = true;
            }

            // Author id -1 or 0 removes the button, whatever was decided above. The same ids also
            // disable likes and author taps further down.
            if (mThread.Author.Id == -1 || mThread.Author.Id == 0)
            {
                hasChildThreads = false;
            }

            TextView textViewComment = vh.textViewComment;
            TextView textViewUserName = vh.textViewUserName;
            ImageView imageViewUser = vh.imageViewUser;
            LinearLayout linearLayout_button = vh.linearLayoutButton;
            LinearLayout linearLayout_authoringContainer = vh.linearLayoutAuthoringContainer;
            LinearLayout linearLayout_honored = vh.linearLayoutHonored;
            LinearLayout linearLayout_commentContainer = vh.linearLayoutCommentContainer;
            TextView textView_buttonText = vh.textViewButtonText;
            TextView textView_numLikes = vh.textViewNumLikes;
            TextView textView_delete = vh.textViewDelete;
            TextView textView_edit = vh.textViewEdit;

            // The decoded description is shown in dark gray, followed by the relative date in a
            // lighter gray. Because the text is parsed as HTML, both colors appear in one
            // TextView.
            string mHtmlString =
                "<font color=#3c3c3c>" + HttpUtility.HtmlDecode(mThread.Description) + " </font>" +
                "<font color=#969696>" + mThread.DateAgo + "</font>";
            textViewComment.TextFormatted = Html.FromHtml(mHtmlString);

            textViewUserName.Text = mThread.Author.Firstname;
            Picasso.With(MainActivity.INSTANCE.BaseContext).Load(ProjectMainActivity.GetImageUrl(mThread.Author.Icon)).Fit().CenterInside().Into(imageViewUser);

            // Each tappable child carries the holder as its Tag, so every handler can find the
            // thread through its sender.
            linearLayout_button.Tag = vh;
            linearLayout_honored.Tag = vh;
            textView_delete.Tag = vh;
            textView_edit.Tag = vh;
            imageViewUser.Tag = vh;
            // Each handler is removed before it is added. This stops a reused row from holding the
            // same handler twice and firing the action twice per tap.
            imageViewUser.Click -= OnViewAuthor;
            imageViewUser.Click += OnViewAuthor;
            // Both button handlers are removed here, and at most one is attached again below,
            // depending on whether the button says Reply or Previous Replies. When the button is
            // hidden, neither is attached.
            linearLayout_button.Click -= OnReply;
            linearLayout_button.Click -= OnViewPreviousThreads;
            linearLayout_honored.Click -= OnLiked;
            linearLayout_honored.Click += OnLiked;
            textView_delete.Click -= OnDelete;
            textView_delete.Click += OnDelete;
            textView_edit.Click -= OnEdit;
            textView_edit.Click += OnEdit;


            // Like
            if (mThread.Author.Id != -1 && mThread.Author.Id != 0)
            {
                // Likes are enabled only for real author ids. For any other id the heart is
                // disabled and set to Invisible, which keeps its space in the row.
                linearLayout_honored.Enabled = true;
                // Visibility is written only when it differs from the current state, so redrawing
                // with an unchanged state leaves the view alone.
                if (linearLayout_honored.Visibility != ViewStates.Visible)
                {
                    linearLayout_honored.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                linearLayout_honored.Enabled = false;
                
                if (linearLayout_honored.Visibility != ViewStates.Invisible)
                {
                    linearLayout_honored.Visibility = ViewStates.Invisible;
                }
            }
            // SetLiked redraws the like count and the heart from the thread.
            SetLiked(linearLayout_honored, mThread);


            // Authoring
            if (isUser)
            {
                // Edit and delete appear only on comments written by the current user. On other
                // comments they are Gone and take no space.
                if (linearLayout_authoringContainer.Visibility != ViewStates.Visible)
                {
                    linearLayout_authoringContainer.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                if (linearLayout_authoringContainer.Visibility != ViewStates.Gone)
                {
                    linearLayout_authoringContainer.Visibility = ViewStates.Gone;
                }
            }

            // Add reply button for a comment that has no replies
            if (hasChildThreads)
            {
                if (linearLayout_button.Visibility != ViewStates.Visible)
                {
                    linearLayout_button.Visibility = ViewStates.Visible;
                }

                if (hasReplyButton)
                {
                    // The label is compared first, so an unchanged text is not set again.
                    if (textView_buttonText.Text != "Reply")
                    {
                        textView_buttonText.Text = "Reply";
                    }
                    linearLayout_button.Click += OnReply;
                }
                else
                {
                    // The count is the number of replies not yet loaded. For example, NumChildren
                    // 7 with 4 loaded shows "3 Previous Replies".
                    textView_buttonText.Text = (mThread.NumChildren - mThread.Children.Count).ToString() + " Previous Replies";
                    linearLayout_button.Click += OnViewPreviousThreads;
                }

            }
            else
            {
                if (linearLayout_button.Visibility != ViewStates.Gone)
                {
                    linearLayout_button.Visibility = ViewStates.Gone;
                }
            }

            // Replies get a 70-pixel left margin and top-level comments 17, with 8 above and below
            // and 17 on the right. New params are built only when the current left margin differs,
            // so a recycled row of the same kind keeps its params.
            LinearLayout.LayoutParams mLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            LinearLayout.LayoutParams mCurrentLayoutParams = (LinearLayout.LayoutParams)linearLayout_commentContainer.LayoutParameters;
            if (hasParent)
            {
                if (mCurrentLayoutParams.LeftMargin != 70)
                {
                    mLayoutParams.SetMargins(70, 8, 17, 8);
                    linearLayout_commentContainer.LayoutParameters = mLayoutParams;
                }
            }
            else
            {
                if (mCurrentLayoutParams.LeftMargin != 17)
                {
                    mLayoutParams.SetMargins(17, 8, 17, 8);
                    linearLayout_commentContainer.LayoutParameters = mLayoutParams;
                }
            }
        }

        private void SlowMethod(TextView aTextView, string aString)
        {
            aTextView.Text = aString;
        }

        /// <summary>
        /// Writes the like count into the first child, which must be a TextView. The background is
        /// red_heart when the thread is liked and add_red_heart otherwise.
        /// </summary>
        private void SetLiked(LinearLayout aLiked, CHThread aThread)
        {
            ((TextView)aLiked.GetChildAt(0)).Text = aThread.NumLikes.ToString() ?? "";
            if (aThread.IsLiked)
            {
                aLiked.SetBackgroundResource(Resource.Drawable.red_heart);
            }
            else
            {
                aLiked.SetBackgroundResource(Resource.Drawable.add_red_heart);
            }
        }

        /// <summary>
        /// Reads the thread from the holder in the tapped view's Tag and raises onReply.
        /// OnViewPreviousThreads, OnEdit and OnDelete work the same way with their own events.
        /// </summary>
        protected void OnReply(object sender, EventArgs e)
        {
            View mView = (View)sender;
            CHThread mThread = ((ThreadViewHolder)mView.Tag).thread;

            if (onReply != null)
                onReply(mThread);
        }

        protected void OnViewPreviousThreads(object sender, EventArgs e)
        {
            View mView = (View)sender;
            CHThread mThread = ((ThreadViewHolder)mView.Tag).thread;

            if (onViewReplies != null)
                onViewReplies(mThread);
        }

        protected void OnLiked(object sender, EventArgs e)
        {
            View mView = (View)sender;
            CHThread mThread = ((ThreadViewHolder)mView.Tag).thread;

            // A logged-in user toggles the like, and SetLiked then redraws the count and heart.
            // Other users go through RequireLogin, which receives a callback that re-runs this
            // handler with the same sender.
            if (CydeRio_App.INSTANCE.currentUser.IsLoggedIn())
            {
                if (mThread.IsLiked)
                {
                    mThread.Dislike();
                }
                else
                {
                    mThread.Like();
                }
                // The cast holds because this handler is attached only to the honored layout.
                SetLiked((LinearLayout)sender, mThread);
            }
            else
            {
                CydeRio_App.INSTANCE.RequireLogin(() =>
                {
                    OnLiked(sender, e);
                });
            }
        }

        protected void OnEdit(object sender, EventArgs e)
        {
            View mView = (View)sender;
            CHThread mThread = ((ThreadViewHolder)mView.Tag).thread;

            if (onEdit != null)
                onEdit(mThread);
        }

        protected void OnDelete(object sender, EventArgs e)
        {
            View mView = (View)sender;
            CHThread mThread = ((ThreadViewHolder)mView.Tag).thread;

            if (onDelete != null)
                onDelete(mThread);
        }

        protected void OnViewAuthor(object sender, EventArgs e)
        {
            View mView = (View)sender;
            CHThread mThread = ((ThreadViewHolder)mView.Tag).thread;

            // Author ids -1 and 0 are skipped, matching the disabled likes on those rows. For any
            // other id, the author is opened with the content notification type and the thread's
            // link.
            if (mThread.Author.Id != -1 && mThread.Author.Id != 0)
            {
                CydeRio_App.INSTANCE.ViewUser(mThread.Author, CydeRio_Defaults.NOTIFICATION_TYPE.NOTIFCATION_ID_CONTENT, mThread.Link);
            }
        }

        /// <summary>
        /// Parent rows and reply rows share the same layout.
        /// </summary>
        public override int GetGroupResourceId(int aGroup)
        {
            return Resource.Layout.cell_thread;
        }

        public override int GetChildResourceId(int aGroup, int aChild)
        {
            return Resource.Layout.cell_thread;
        }
    }

    /// <summary>
    /// Extends Java.Lang.Object so that an instance can be stored in a View's Tag.
    /// </summary>
    class ThreadViewHolder : Java.Lang.Object
    {
        public TextView textViewComment { get; set; }
        public TextView textViewUserName { get; set; }
        public TextView textViewButtonText { get; set; }
        public TextView textViewNumLikes { get; set; }
        public TextView textViewDelete { get; set; }
        public TextView textViewEdit { get; set; }
        public CHThread thread { get; set; }

        public TextView Description { get; set; }
        public ImageView imageViewUser { get; set; }
        public LinearLayout linearLayoutButton { get; set; }
        public LinearLayout linearLayoutAuthoringContainer { get; set; }
        public LinearLayout linearLayoutHonored { get; set; }
        public LinearLayout linearLayoutCommentContainer { get; set; }
    }
}
