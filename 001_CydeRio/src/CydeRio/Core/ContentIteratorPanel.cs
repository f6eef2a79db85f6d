/*
 * Shows progress through a ContentIterator. It sets the title and subtitle from the linked
 * content, animates a bar to the fraction Position/Total, and lists the content's children
 * scrolled to the current position. SetContentView finds the controls, SetOptions supplies the
 * cell used by the list adapter, and SetContentIterator triggers SetupUI, so they should be called
 * in that order. Tapping a child at or before the current position raises onViewUrl. The settings
 * button opens an alarm panel for the same iterator.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CydeRio.UI.CoreV5;
using CydeRio.Core;
using BrateLin;

namespace CydeRio.Core
{
    [Activity(Label = "Wake Up!")]
    public class ContentIteratorPanel : Android.App.Activity, IContentIteratorPanel
    {
        /// <summary>
        /// Tags used by PrepareControls to find each view in the inflated layout.
        /// </summary>
        public const int NAMETEXT = 10;
        public const int SUBTEXT = 20;
        public const int PROGRESSBAR = 30;
        public const int PROGRESSCONTAINER = 40;
        public const int TABLEVIEW = 50;
        public const int SETTINGSBUTTON = 60;


        public event OnUserInput_SelectString onViewUrl;
        public event OnUserInput_Emtpy onLoadMore;
        public event OnUserInput_SelectSortType onChangeSort;
        /// <summary>
        /// Static, so it holds the iterator last passed to SetContentIterator on any instance.
        /// </summary>
        public static ContentIterator ITERATOR;

        protected ContentIterator mContentIterator;
        public static bool SHOW_ALARM = false;


        protected ListView mListViewResources;
        protected TextView mTextViewTitle;
        protected TextView mTextViewSubTitle;
        protected LinearLayout mSettingsButton;
        protected LinearLayout mProgressBar;
        protected LinearLayout mProgressContainer;



        protected BrateLin.BaseCell mBaseCell;

        /// <summary>
        /// The layout is set and the controls are looked up together on the UI thread, so the views
        /// exist when PrepareControls searches for them.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            CydeRio_Tools.RunOnUIThread(() =>
            {
                base.SetContentView(layoutResID);
                PrepareControls();
            });
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            //intentionally does not call the base implementation
        }

        public void SetOptions(BrateLin.BaseCell aBaseCell)
        {
            this.mBaseCell = aBaseCell;
        }

        protected virtual void PrepareControls()
        {
            mListViewResources = BrateLin.Utils.CastedViewWithTag<ListView>(this, TABLEVIEW);
            mTextViewTitle = BrateLin.Utils.CastedViewWithTag<TextView>(this, NAMETEXT);
            mTextViewSubTitle = BrateLin.Utils.CastedViewWithTag<TextView>(this, SUBTEXT);
            mSettingsButton = BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, SETTINGSBUTTON);
            mProgressBar = BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, PROGRESSBAR);
            mProgressContainer = BrateLin.Utils.CastedViewWithTag<LinearLayout>(this, PROGRESSCONTAINER);
        }

        /// <summary>
        /// Needs both the controls from PrepareControls and an iterator from SetContentIterator,
        /// because it reads both without null checks.
        /// </summary>
        protected virtual void SetupUI()
        {
            
            CydeRio_Tools.RunOnUIThread(() =>
            {
                mTextViewTitle.Text = mContentIterator.LinkedContent.Name;
                mTextViewSubTitle.Text = mContentIterator.LinkedContent.SocialDescription;

                // SetupUI runs again for the reused panel: the handler is removed first, so it is
                // added once.
                mSettingsButton.Click -= OnViewSettings;
                mSettingsButton.Click += OnViewSettings;

                //compute and adjust the progress bar

                var percent = (float)this.mContentIterator.Position / this.mContentIterator.Total;
                // The pivot sits at the left edge so the bar grows rightward. For Position 3 and
                // Total 12 it animates from 0 to 0.25 over 500 ms. If Total is 0, the float
                // division gives Infinity or NaN rather than throwing.
                mProgressBar.PivotX = 0f;
                mProgressBar.ScaleX = 0;

                var animator = Android.Animation.ObjectAnimator.OfFloat(mProgressBar, "scaleX", 0f, percent);
                animator.SetDuration(500);
                animator.Start();


                // A new adapter is built on every call, so the selection handler below is attached
                // once per adapter.
                var adapter = new BrateLin.Adapters.ContentListAdapter(LayoutInflater, this.mContentIterator.LinkedContent.Children, mBaseCell,2);

                adapter.ResourceSelected += adapater_ResourceSelected;
                mListViewResources.Adapter = adapter;

                // Post waits until the list has laid out its new adapter. The current item is then
                // scrolled to the top over 150 ms.
                mListViewResources.Post(() => { mListViewResources.SmoothScrollToPositionFromTop(this.mContentIterator.Position, 0, 150); });
            });
        }

        //let the parent activity handle the back press
        public override void OnBackPressed()
        {
            this.Parent.OnBackPressed();
        }

        /// <summary>
        /// Only children whose ChildId is at or before the current position open. For iterator Id 7
        /// and ChildId 2 the url is "/13/7/2", and nothing happens if no one subscribes to
        /// onViewUrl.
        /// </summary>
        void adapater_ResourceSelected(Content selectedResource)
        {
            if (selectedResource.ChildId <= mContentIterator.Position)
            {
                if (onViewUrl != null) onViewUrl("/13/" + mContentIterator.Id.ToString() + "/" + selectedResource.ChildId.ToString());
            }

        }


        /// <summary>
        /// The alarm activity receives this panel's iterator before its view slides up over the
        /// main activity.
        /// </summary>
        protected virtual void OnViewSettings(object sender, EventArgs e)
        {
            ViewActivityHolder tVAH = AndroidTools.GetActivityFromString("AlarmPanelActivity", typeof(BrateLin.Activities.AlarmPanelActivity));
            ((BrateLin.Activities.AlarmPanelActivity)tVAH.Activity).SetContentIterator(mContentIterator);
            ProjectMainActivity.PINSTANCE.ShowMessage(tVAH.View, ProjectMainActivity.PINSTANCE.slideUp);
        }

        public virtual void SetContentIterator(ContentIterator aContentIterator)
        {
            // Sets both the static and the instance reference. SetupUI is then queued on the UI
            // thread.
            ITERATOR = this.mContentIterator = aContentIterator;
            CydeRio_Tools.RunOnUIThread(() =>
            {
                SetupUI();
            });
        }
    }

}
