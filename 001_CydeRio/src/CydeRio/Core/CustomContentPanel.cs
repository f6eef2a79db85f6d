/*
 * Content page shown in a WebView, with comments and owner actions. SetupUI picks a section title
 * from the first bucket, then the first type-1 tag, then a title-override metadata entry, and sets
 * it on the hud. It then loads HTML that embeds the content JSON with chart and threaded-list
 * scripts. Button actions open contact or submission links, control audio through the main
 * activity, or go to the base class. Web messages open an edit or delete dialog for the post owner
 * or start a login that re-embeds the page afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CydeRio.UI.CoreV5;
using BrateLin;
using Newtonsoft.Json.Linq;
using Android.Webkit;

namespace CydeRio.Core
{
    [Activity(Label = "Wake Up!")]
    public class CustomContentPanel : ContentPanelHtmlComments, IThreadableChild
    {
        /// <summary>
        /// Found in PrepareControls; SetupUI looks the WebView up again on its own.
        /// </summary>
        protected WebView mContentPanelWebview;
        /// <summary>
        /// Set by SetThreadableParent and released in OnDestroy.
        /// </summary>
        protected ThreadableListPanel mThreadManager;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            mThreadManager = null;
        }

        protected override void PrepareControls()
        {
            base.PrepareControls();
            mContentPanelWebview = Utils.CastedViewWithTag<WebView>(this, WEBVIEW);
        }

        /// <summary>
        /// Offers two sorts: all comments, or only the current user's comments.
        /// </summary>
        public override List<SortType> CreateSortTypes()
        {
            List<SortType> lReturn = new List<SortType>();
           
            lReturn.Add(new SortType("All Comments", SortType.SOURCE_COMMENTS.NONE));
            lReturn.Add(new SortType("My Comments", SortType.SOURCE_COMMENTS.MYCOMMENTS));

            return lReturn;
        }

        public void SetThreadableParent(ThreadableListPanel aViewController)
        {
            mThreadManager = aViewController;
            
        }

        protected override void SetupUI()
        {
            string lTemplateText = "";
            if (mContent != null)
            {
                // Without a bucket the title falls through to the tag and metadata checks.
                if (mContent.Buckets.Count > 0 && mContent.Buckets[0] != null)
                {
                    // The first bucket's display text becomes the section title, for example a
                    // bucket displayed as "Community".
                    lTemplateText = mContent.Buckets[0].Display;
                    // This return skips both setting the hud section and building the page.
                    if (mContent.Buckets[0].Name == "CommunityDISABLED")
                    {
                        //send the user back to the Community Page
                        CydeRio_App.INSTANCE.NavigateToUrl("/12/Community");
                        return;
                    }
                }
                else if (mContent.GetFirstTagOfType(1) != null)
                {
                    // Used only when there is no usable bucket; the lookup runs twice, once to
                    // test and once to read.
                    lTemplateText = mContent.GetFirstTagOfType(1).Name;
                }
                else if (mContent.GetFirstMetaDataByKey(Custom_App.METAKEY_SECTION_TITLE_OVERRIDE) != null)
                {
                    lTemplateText = mContent.GetFirstMetaDataByKey(Custom_App.METAKEY_SECTION_TITLE_OVERRIDE);
                }
            }

            // With no content, or none of the three sources present, the title is an empty string.
            CydeRio_App.INSTANCE.hud.SetSection(lTemplateText);

            // The content's JSON is embedded so the page scripts can read it as mContent.
            var js = "var mContent = new Content(); mContent.initialize(" + this.mContent.RawData + ");";
            var helper = new Custom_WebHelper(new[] { "Chart.bundle.min.js", "ContentPage.js", "ThreadableListWebviewPanel.js", "moment.min.js" }, new[] { "ContentPage.css", "ThreadableListWebviewPanel.css" }, js, "");
            helper.bodyClasses = "";
            var html = helper.GetHTML();

            WebView lWebview = Utils.CastedViewWithTag<WebView>(this, WEBVIEW);

            SetUpWebview(lWebview, html, "rad");

        }
        
        /// <summary>
        /// Contact and submission actions carry their target in the "data" entry. Other actions are
        /// matched for audio control, and anything unmatched goes to the base class.
        /// </summary>
        public override void ButtonActionReceived(string aAction, string aId, NameValueCollection aCollection)
        {
            //if this is one of the contact or submission actions, open its url
            if (aAction.Equals("contact_us") || aAction.Equals("submit_guest_devotion") || aAction.Equals("submit_testimony") || aAction.Equals("update_family_challenge"))
            {
                //if url data was passed through, open it

                string lData = aCollection["data"];
                // Missing or empty data falls through to the audio checks and then to the base
                // handler, since these action names contain no audio keyword.
                if (lData != null && lData.Length > 0)
                {
                    // The "http" prefix also covers https. Such links open in an external viewer,
                    // and NewTask is added because the activity starts from BaseContext rather
                    // than from an activity.
                    if (lData.StartsWith("http"))
                    {
                        //open the url navigation
                        var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(lData));
                        intent.AddFlags(ActivityFlags.NewTask);
                        BaseContext.StartActivity (intent);
                        return;
                    }
                    
                    // Any other value is treated as an in-app url, for example "/12/Community".
                    CydeRio_App.INSTANCE.NavigateToUrl(lData);
                    return;
                }
            }

            // Matching is by substring and checked in play, pause, stop order. With no content,
            // play does nothing, and the base handler is not called either.
            if (aAction.Contains("audio_play"))
            {
                if (mContent != null)
                {
                    BrateLin.ProjectMainActivity.PINSTANCE.PlayContent(mContent);
                }
            }
            else if (aAction.Contains("audio_pause"))
            {
                BrateLin.ProjectMainActivity.PINSTANCE.PausePlaying();
            }
            else if (aAction.Contains("audio_stop"))
            {
                BrateLin.ProjectMainActivity.PINSTANCE.StopPlaying();
            }
            else
            {
                base.ButtonActionReceived(aAction, aId, aCollection);
            }
        }

        protected override void EmbeddableMessageReceived(string aMessage, NameValueCollection aCollection)
        {
            if (aMessage.Contains("://content_owner_prompt"))
            {
                string lContentId = aCollection["contentId"];

                int lContentIdInt;
                // A contentId that is not an integer skips the dialog with no feedback.
                if (int.TryParse(lContentId, out lContentIdInt))
                {

                    var items = new string[] {"Edit Post", "Delete Post", "Cancel"};
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("What would you like to do to your post?");

                    alert.SetItems(items, (innersender, innerargs) =>
                    {
                        // Which is the index into items, so 0 edits, 1 deletes and 2 only closes
                        // the dialog.
                        switch (innerargs.Which)
                        {
                            case 0:
                                //edit
                                onEditContentPressed(0, null);
                                break;

                            case 1:
                                //delete
                                onDeleteContentPressed(lContentIdInt);
                                break;

                            case 2:
                                //cancel
                                break;
                        }

                    });

                    alert.Show();
                }
            }
            else if(aMessage.Contains("://login"))
            {
                if(CydeRio_App.INSTANCE.currentUser.IsLoggedIn())
                {
                    Console.WriteLine("user is already logged in, this is a weird place to get to.. some kind of race condition.");
                }
                else
                {
                    // After login, the page receives the current user and is re-embedded so it
                    // renders for the logged-in user; mWebView is checked because the WebView may be
                    // gone by then.
                    CydeRio_App.INSTANCE.RequireLogin(() => {
                        if (mWebView != null)
                        {
                            CydeRio_Tools.EvaluateJavascript("setAppUser(" + CydeRio_App.INSTANCE.currentUser.ToJson().ToString(Newtonsoft.Json.Formatting.None) + ");  reembed();", mWebView);
                        }
                    });
                }
            }
            else
            {
                base.EmbeddableMessageReceived(aMessage, aCollection);
            }
        }

        protected override void OnCommentAdded(CHThread aThread)
        {
            base.OnCommentAdded(aThread);
           
        }

        /// <summary>
        /// Opens the community create panel to edit this post.
        /// </summary>
        protected override void onEditContentPressed(int aContentId, NameValueCollection aCollection)
        {
            // Both arguments are ignored; the current content is opened in the community create
            // panel.
            Custom_App.CINSTANCE.ShowCommunityCreatePanel(mContent);
        }

        protected override void DeletePost_Success(string aReason)
        {
            // Shows the reason in the loading panel, which hides after the given delay of 1500,
            // then returns to the community page.
            CydeRio_App.INSTANCE.ChangeAndHideLoadingPanel(aReason, 1500);
            CydeRio_App.INSTANCE.NavigateToUrl("/12/Community");
        }


    }
}
