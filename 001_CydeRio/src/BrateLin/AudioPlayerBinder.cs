/*
 * Binder returned to clients that bind to the audio player service. It holds the service instance
 * given at construction, so a client in the same process can call the service directly through
 * GetPlayerService.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using CydeRio.Core;
using Java.Lang;
using BrateLin.Services;

namespace BrateLin
{
    public class AudioPlayerBinder : global::Android.OS.Binder
    {
        private AudioPlayerService mAudioPlayerService;

        public AudioPlayerBinder(AudioPlayerService service)
        {
            mAudioPlayerService = service;
        }

        public AudioPlayerService GetPlayerService()
        {
            return mAudioPlayerService;
        }
    }
}
