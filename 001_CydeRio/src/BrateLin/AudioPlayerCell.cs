/*
 * Drives the in-app mini player view. It looks up its child views, passes taps on to the main
 * activity and the bound audio service, and mirrors playback state by swapping the play/pause icon
 * and resizing a progress bar. PlayContent or Resume starts a 500 ms timer. Each tick reads the
 * position and duration from the service's player and updates the bar and the elapsed-time label
 * on the UI thread. PauseContent and StopContent halt the timer. The play-state checks use the
 * static ProjectMainActivity.PINSTANCE.binder, not the binder passed to the constructor, so they
 * are skipped while that binder is null.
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
using System.Timers;

namespace BrateLin
{
    public class AudioPlayerCell
    {
        protected View mView;
        protected AudioPlayerBinder mBinder;
        protected ProjectMainActivity mActivity;

        protected ImageView mArtworkImageView;
        protected ImageView mPlayPauseImageView;

        protected TextView mTitleTextView;
        protected TextView mAuthorTextView;
        protected TextView mCurrentTimeText;

        protected LinearLayout mPlayerContainer;
        protected LinearLayout mBarContainer;
        protected LinearLayout mBar;
        protected RelativeLayout mClosePlayer;

        protected LinearLayout mViewContainer;

        protected Content mContent;
        /// <summary>
        /// Progress timer. PlayContent and Resume replace it with a new one, while PauseContent and
        /// StopContent only stop it and leave it in place.
        /// </summary>
        private Timer mAudioTimer;

        public AudioPlayerCell(View aView, AudioPlayerBinder aBinder, ProjectMainActivity aActivity)
        {
            this.mView = aView;
            this.mActivity = aActivity;
            mBinder = aBinder;

            // RunOnUiThread runs the lambda at once when called on the UI thread and posts it
            // otherwise. When this is constructed from another thread, the view fields can still
            // be null right after construction.
            aActivity.RunOnUiThread(() =>
            {
                SetupUI();
            });
        }

        protected void SetupUI()
        {
            this.mArtworkImageView = mView.FindViewById<ImageView>(Resource.Id.artwork_image_view);
            this.mPlayPauseImageView = mView.FindViewById<ImageView>(Resource.Id.loop_image_view);
            this.mTitleTextView = mView.FindViewById<TextView>(Resource.Id.title);
            this.mCurrentTimeText = mView.FindViewById<TextView>(Resource.Id.current_time_text);
            this.mBarContainer = mView.FindViewById<LinearLayout>(Resource.Id.bar_container);
            this.mBar = mView.FindViewById<LinearLayout>(Resource.Id.bar);
            // mPlayerContainer and mBarContainer are looked up with the same id. Touches used for
            // seeking therefore land on the same view whose width scales the progress bar.
            this.mPlayerContainer = mView.FindViewById<LinearLayout>(Resource.Id.bar_container);
            this.mViewContainer = mView.FindViewById<LinearLayout>(Resource.Id.label_container);
            this.mClosePlayer = mView.FindViewById<RelativeLayout>(Resource.Id.close_player);

            mPlayerContainer.Touch += OnTouch;
            mPlayPauseImageView.Click += OnPlayPauseClicked;
            mViewContainer.Click += OnViewClicked;
            mClosePlayer.Click += OnClosePlayer;
        }

        public void OnTouch(System.Object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                // GetX is relative to the container, so the ratio is the tapped fraction of its
                // width. A tap at x=150 in a 600 px wide container seeks to 0.25. The seek only
                // happens while the player reports it is playing.
                var progress = e.Event.GetX() / mPlayerContainer.Width;
                if (ProjectMainActivity.PINSTANCE.binder != null && ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player != null && ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player.IsPlaying)
                {
                    ProjectMainActivity.PINSTANCE.binder.GetPlayerService().SeekTo(progress);
                }
            }
        }

        public void OnClosePlayer(Object sender, EventArgs e)
        {
            ProjectMainActivity.PINSTANCE.StopPlaying();
        }

        public void OnViewClicked(Object sender, EventArgs e)
        {
            // Builds a path of the form /{numeric Content type}/{content id}. mContent is assigned
            // only in PlayContent.
            CydeRio_App.INSTANCE.NavigateToUrl("/" + ((int)CydeRioTypes.Content).ToString() + "/" + mContent.Id.ToString());
        }

        public void OnPlayPauseClicked(Object sender, EventArgs e)
        {
            if (ProjectMainActivity.PINSTANCE.binder != null)
            {
                // If the player is playing, the tap pauses it. In every other case, including a
                // paused or missing player, mContent is played again through the activity.
                if (ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player != null && ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player.IsPlaying)
                {
                    mActivity.PausePlaying();
                }
                else
                {
                    mActivity.PlayContent(mContent);
                }
            }

        }

        public void StopContent()
        {
            this.mActivity.RunOnUiThread(() => {
                if (mAudioTimer != null)
                {
                    mAudioTimer.Stop();
                }
                this.mPlayPauseImageView.SetImageResource(Resource.Drawable.ic_action_play);
            });
        }

        public void PauseContent()
        {
            this.mActivity.RunOnUiThread(() => {
                if (mAudioTimer != null)
                {
                    mAudioTimer.Stop();
                }
                this.mPlayPauseImageView.SetImageResource(Resource.Drawable.ic_action_play);
            });
        }

        /// <summary>
        /// Stops any earlier timer before creating the new one, so only one running timer drives
        /// audio_Elapsed.
        /// </summary>
        public void Resume()
        {
            if (mAudioTimer != null)
            {
                mAudioTimer.Stop();
                mAudioTimer = null;
            }

            mAudioTimer = new System.Timers.Timer(500);
            mAudioTimer.Elapsed += audio_Elapsed;
            mAudioTimer.Start();
            
            this.mActivity.RunOnUiThread(() => {
                this.mPlayPauseImageView.SetImageResource(Resource.Drawable.ic_action_pause);
            });
        }

        public void PlayContent(Content aContent)
        {
            mContent = aContent;
            this.mPlayPauseImageView.SetImageResource(Resource.Drawable.ic_action_pause);
            if (mAudioTimer != null)
            {
                mAudioTimer.Stop();
                mAudioTimer = null;
            }
            mAudioTimer = new System.Timers.Timer(500);
            mAudioTimer.Elapsed += audio_Elapsed;
            mAudioTimer.Start();

            this.mActivity.RunOnUiThread(() =>
            {
                Square.Picasso.Picasso.With(MainActivity.INSTANCE.BaseContext).Load(ProjectMainActivity.GetImageUrl(mContent.Image)).Fit().CenterInside().Into(mArtworkImageView);
                this.mPlayPauseImageView.SetImageResource(Resource.Drawable.ic_action_pause);
                mTitleTextView.Text = aContent.Name;
                // Resets the bar to empty for the new content. Later timer ticks grow it.
                SetProgress(0);
            });
        }

        protected void audio_Elapsed(System.Object sender, ElapsedEventArgs e)
        {
            // Timer ticks arrive on a thread-pool thread, so the player is read and the views are
            // changed on the UI thread.
            this.mActivity.RunOnUiThread(() => {
                if (ProjectMainActivity.PINSTANCE.binder != null && ProjectMainActivity.PINSTANCE.binder.GetPlayerService().paused == false && ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player != null && ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player.IsPlaying)
                {
                    int currentTime = ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player.CurrentPosition;
                    int duration = ProjectMainActivity.PINSTANCE.binder.GetPlayerService().player.Duration;
                    // Duration can be 0 before the player knows it. Skipping the tick avoids a
                    // non-finite progress value.
                    if (duration == 0)
                        return;

                    float progress = (float)currentTime / duration;

                    SetProgress(progress);
                    // CurrentPosition is in milliseconds, and integer division drops the fraction,
                    // so 83500 ms gives 83 s and the label 01:23. Only the minutes and seconds
                    // parts are shown, so hours do not appear.
                    TimeSpan t = TimeSpan.FromSeconds(currentTime / 1000);
                    String secs = t.Seconds.ToString();
                    if (t.Seconds < 10)
                    {
                        secs = "0" + t.Seconds.ToString();
                    }
                    String mins = t.Minutes.ToString();
                    if (t.Minutes < 10)
                    {
                        mins = "0" + t.Minutes.ToString();
                    }
                    mCurrentTimeText.Text = mins + ":" + secs;
                }
            });
        }

        public void SetProgress(float aProgress)
        {
            if (aProgress > 1.0f)
            {
                aProgress = 1;
            }
            // Values above 1 are clamped to 1, and the width is that fraction of the container
            // width: 0.25 of 600 px gives 150 px. RequestLayout makes the new width take effect.
            mBar.LayoutParameters.Width = System.Convert.ToInt32(System.Math.Round(aProgress * this.mBarContainer.Width));
            mBar.RequestLayout();
        }

        /// <summary>
        /// Image-loader callback that puts the loaded drawable into the given view.
        /// </summary>
        public void OnLoaded(ImageView imageView, Android.Graphics.Drawables.Drawable loadedDrawable, string url, bool loadedFromCache)
        {
            imageView.SetImageDrawable(loadedDrawable);
        }
    }
}
