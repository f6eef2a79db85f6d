/*
 * Receives the result of binding to the audio player service. When the service connects, it stores
 * the returned AudioPlayerBinder and a bound flag on the main activity, and it clears that flag
 * when the connection drops.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.OS;
using CydeRio.Core;
using BrateLin.Services;

namespace BrateLin
{
    public class AudioPlayerServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private ProjectMainActivity mActivity;

        public AudioPlayerServiceConnection(ProjectMainActivity aActivity)
        {
            mActivity = aActivity;
        }
        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // The cast succeeds only for an AudioPlayerBinder from this process. Any other binder
            // ends in the exception below.
            var lBinder = service as AudioPlayerBinder;
            if (lBinder != null)
            {
                this.mActivity.binder = lBinder;
                this.mActivity.isBound = true;
            }
            else
            {
                throw new System.Exception("AudioPlayerServiceConnection OnServiceConnected FAILED! Name:" + name + " Service:" + service.ToString());
            }    
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            // Only the flag is cleared; the activity's binder field keeps its last value.
            this.mActivity.isBound = false;
        }
    }
}
