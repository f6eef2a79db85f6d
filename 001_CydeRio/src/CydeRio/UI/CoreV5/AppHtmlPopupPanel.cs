/*
 * Base activity for the HTML popup panels. It holds a shared setup flag, which subclasses use to
 * avoid building their page twice, along with a media player and a surface view. It answers the
 * surface-holder and media-player error callbacks with empty bodies or fixed results. Subclasses
 * override SetupUI to build their web page.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Media;
using Android.Views;
using BrateLin;


namespace CydeRio.UI.CoreV5
{
    [Activity(Label = "Wake Up!")]
    public class AppHtmlPopupPanel : CustomWebviewPanel, IJavaObject, IDisposable, ISurfaceHolderCallback, MediaPlayer.IOnErrorListener
    {
        #region Private member variables
		/// <summary>
		/// Subclasses set this to true just before they call SetupUI, so that a second queued build
		/// can see the page is already built and skip it.
		/// </summary>
		protected bool mSetupDone = false;
        protected MediaPlayer mMediaPlayer;
        protected SurfaceView mSurfaceView;
        #endregion

        #region Public methods

		/// <summary>
		/// Overridden by the HTML panels to build their page and load it into the web view; the
		/// base does nothing.
		/// </summary>
		public virtual void SetupUI()
        {

        }

        #endregion

        #region Private methods

        protected virtual void CleanUpFireVideo()
        {

        }

        #endregion

        #region Android methods

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion

        #region MediaPlayer
        #region R.id.surface_view

        #region ISurfaceHolderCallback overrides
        public void SurfaceCreated(ISurfaceHolder holder)
        {
        }
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
        }
        public void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format f, int i, int j)
        {
        }

        #endregion

        #endregion
        #region MediaPlayer.IOnErrorListener
        /// <summary>
        /// Returning true tells Android's MediaPlayer that the error has been handled, so the
        /// player does not go on to call its completion listener.
        /// </summary>
        public bool OnError(MediaPlayer player, [GeneratedEnum] MediaError error, int extra)
        {
            return true;
        }
        #endregion	
        #endregion
    }
}
