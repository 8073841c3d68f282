// Stands in for Android.Speech.Tts: the speech engine starts at once and speaks into the log; the progress
// listener hears each utterance start and finish on the main loop.
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Speech.Tts
{
    public enum OperationResult { Error = -1, Success = 0, Stopped = -2 }

    public enum QueueMode { Flush = 0, Add = 1 }

    public class TextToSpeech : Java.Lang.Object
    {
        UtteranceProgressListener listener;

        /// <summary>
        /// Always reports success on the main loop; the real engine binds to a speech service and
        /// can report Error.
        /// </summary>
        public TextToSpeech(Context context, IOnInitListener listener) => Handler.Main.Post(() => listener.OnInit(OperationResult.Success));

        public int SetOnUtteranceProgressListener(UtteranceProgressListener listener)
        {
            this.listener = listener;
            return 0;
        }

        public OperationResult Speak(string text, QueueMode queueMode, IDictionary<string, string> @params)
        {
            string id = null;
            @params?.TryGetValue("utteranceId", out id);
            Log.Info("TextToSpeech", text);
            var current = listener;
            // Nothing is heard and the queue mode is ignored.
            Handler.Main.Post(() => { current?.OnStart(id); current?.OnDone(id); });
            return OperationResult.Success;
        }

        public OperationResult Stop() => OperationResult.Success;
        public void Shutdown() { }

        public interface IOnInitListener : IJavaObject
        {
            void OnInit([GeneratedEnum] OperationResult status);
        }
    }

    public abstract class UtteranceProgressListener : Java.Lang.Object
    {
        public abstract void OnStart(string utteranceId);
        public abstract void OnDone(string utteranceId);
        public abstract void OnError(string utteranceId);
    }
}
