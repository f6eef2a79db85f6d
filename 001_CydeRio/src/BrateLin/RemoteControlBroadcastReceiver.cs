/*
 * Turns hardware media-button broadcasts into start requests for the audio player service. It
 * reacts only to the key-down half of a press, maps the key code to one of the service's action
 * strings, and starts the service with an intent carrying that action. Keys not listed in the
 * switch are ignored.
 */
using Android.App;
using Android.Content;
using Android.Views;
using BrateLin.Services;

namespace BrateLin
{
    [BroadcastReceiver]
    [IntentFilter(new string[] { "android.intent.action.MEDIA_BUTTON" })]
    public class RemoteControlBroadcastReceiver : BroadcastReceiver
    {
        public string ComponentName
        {
            // The Java class name of this receiver.
            get { return Class.Name; }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action != Intent.ActionMediaButton)
                return;

            var ev = (KeyEvent)intent.GetParcelableExtra(Intent.ExtraKeyEvent);
            // Each press sends both a down and an up event, so ignoring everything but down
            // handles the press once.
            if (ev.Action != KeyEventActions.Down)
                return;

            // Stop is the default. MediaPrevious, MediaNext and Headsethook keep it, and
            // MediaPlayPause and MediaStop set it explicitly, so all of them send stop. Only play
            // and pause get their own actions.
            var action = AudioPlayerService.ActionStop;
            switch (ev.KeyCode)
            {
                // Catch some well-known MediaController values
                case Keycode.MediaPlay:
                    action = AudioPlayerService.ActionPlay;
                    break;
                case Keycode.MediaPause:
                    action = AudioPlayerService.ActionPause;
                    break;
                case Keycode.MediaPrevious:
                    break;
                case Keycode.MediaNext:
                    break;
                case Keycode.Headsethook:
                    break;
                case Keycode.MediaPlayPause:
                    action = AudioPlayerService.ActionStop;
                    break;
                case Keycode.MediaStop:
                    action = AudioPlayerService.ActionStop;
                    break;
                default:
                    return;
            }

            // Convert it to an intent and pass it over to the service class
            var intentToStartService = new Intent(action);
            // The intent carries only the action string, so the service decides what to do from
            // the action alone.
            context.StartService(intentToStartService);
        }
    }
}
