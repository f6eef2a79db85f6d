/*
 * Shows a promotional popup whose body is a content item fetched by the numeric id in
 * Lang.POPUP_PROMPT and rendered as HTML in a WebView. The buttons and load failures all end by
 * raising onPopupClosed, so whoever shows the popup removes it from that one event. The info
 * button also navigates to the content in Lang.POPUP_CONTENT. Every outcome is reported through
 * CydeRio_Tracker. CleanForDestruction detaches the button handlers.
 */
using System;
using CydeRio.Core;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using System.Net.Http;
using Android.Util;
using Android.Views.InputMethods;
using Android.Webkit;

namespace BrateLin
{
    public class PopupViewCell : ICleanable
    {
        protected View mView;
        protected ProjectMainActivity mActivity;
        protected WebView webView;
        protected Button infoButton;
        protected Button closeButton;

        /// <summary>
        /// Raised on close, on info and on any load failure. A null check before each raise covers
        /// the case where nothing subscribed.
        /// </summary>
        public event OnUserInput_Emtpy onPopupClosed;

        public PopupViewCell(View aView, ProjectMainActivity pMain)
        {
            this.mView = aView;
            this.mActivity = pMain;
            pMain.RunOnUiThread(() =>
            {
                SetupUI();
            });
        }

        protected void SetupUI()
        {
            webView = mView.FindViewById<WebView>(Resource.Id.webview);
            infoButton = mView.FindViewById<Button>(Resource.Id.infoButton);
            closeButton = mView.FindViewById<Button>(Resource.Id.closeButton);

            infoButton.Click += infoButtonTapped;
            closeButton.Click += closeButtonTapped;

            // Lang.POPUP_PROMPT must parse as an int, or int.Parse throws a FormatException before
            // any request is made.
            CydeRio_Services.INSTANCE.GetContent(int.Parse(Lang.POPUP_PROMPT), (aContent) =>
            {

                CydeRio_Tools.RunOnUIThread(() =>
                {

                    // A response for a different id, or with a null or empty description, is
                    // handled like a load error: it is tracked and the popup closes.
                    if (aContent.Id.ToString() == Lang.POPUP_PROMPT && aContent.Description != null && aContent.Description.Length > 0)
                    {
                        this.mActivity.RunOnUiThread(() =>
                        {
                            // The description is wrapped in an html element with a fixed
                            // background color and loaded as inline HTML (not a data URL, where
                            // the '#' of the color would start a fragment and cut the rest off).
                            webView.LoadDataWithBaseURL(null, "<html style='background-color:#93312E;'>" + aContent.Description + "</html>", "text/html", null, null);
                        });
                    }
                    else
                    {
                        CydeRio_Tracker.TrackEvent("Popup", "LoadError", "LoadError");
                        if (onPopupClosed != null)
                        {
                            onPopupClosed();
                        }
                    }
                });


            }, (error) =>
            {

                global::System.Console.WriteLine("CheckUserForLaunchLogin Error:" + error);
                CydeRio_Tools.RunOnUIThread(() =>
                {
                    CydeRio_Tracker.TrackEvent("Popup", "LoadError", "LoadError");
                    if (onPopupClosed != null)
                    {
                        onPopupClosed();
                    }
                });

            });

            // "Shown" is tracked as soon as the request has been made, whatever the load later
            // returns.
            CydeRio_Tracker.TrackEvent("Popup", "Shown", "Shown");

        }

        public void infoButtonTapped(Object sender, EventArgs e)
        {
            CydeRio_Tracker.TrackEvent("Popup", "Clicked", "Clicked");

            if (onPopupClosed != null)
            {
                onPopupClosed();
            }
            // The popup is closed first, and then the app navigates to the fixed /2/ path for the
            // configured content.
            CydeRio_App.INSTANCE.NavigateToUrl("/2/" + Lang.POPUP_CONTENT);
        }

        public void closeButtonTapped(Object sender, EventArgs e)
        {
            CydeRio_Tracker.TrackEvent("Popup", "Close", "Close");
            if (onPopupClosed != null)
            {
                onPopupClosed();
            }
        }

        public void CleanForDestruction()
        {
            // Detaching the handlers stops the buttons from calling back into this cell.
            // Subscribers of onPopupClosed are not removed here.
            infoButton.Click -= infoButtonTapped;
            closeButton.Click -= closeButtonTapped;
        }
    }
}
