/*
 * Speaks messages through the TextToSpeech engine that HeartRateService registers once
 * initialized, taking transient audio focus and temporarily changing the music stream volume. A
 * static count of pending utterances is shared across instances. The first Speak saves the current
 * volume and applies VolumeSetting, and the listener restores volume and releases focus when the
 * count returns to zero. An instance created before the engine is registered keeps a null engine
 * and never speaks.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Media;
using CYRINO.Health.Core.Modules.Workouts.Services;
using Android.Runtime;
using System;
using Android.Speech.Tts;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Services
{
    public class Speech : ITextToSpeechSynthesizer
    {
        TextToSpeech _synthesizer;

        /// <summary>
        /// Static so overlapping messages from several instances restore volume and focus only
        /// once, after the last one.
        /// </summary>
        static int _speechCount = 0;
        static AudioManager _audioManager = (AudioManager)Application.Context.GetSystemService(Context.AudioService);
        static AudioManager.IOnAudioFocusChangeListener _onAudioFocusChangeListener  = new FocusChangeListener();
         /// <summary>
         /// Overwritten with the live music volume whenever the count goes from 0 to 1.
         /// </summary>
         static int _currentVolume = 7; // default to Google default volume


        public Speech()
        { 
           Mvx.TryResolve<TextToSpeech>(out _synthesizer);
        }

        [Register("setVolume", "(IFF)V", "")]
        public void  SetVolume(int streamID, float leftVolume, float rightVolume)
        {
           
        }

        /// <summary>
        /// Cast to int when applied, so 7.9 sets stream volume 7.
        /// </summary>
        private float _volumeSetting = 7; // Google default voice volume is 7
        public float VolumeSetting
        {
            set
            {
                _volumeSetting = value;
            }
        }

        public void Speak(string message, float volume)
        {
            if (string.IsNullOrEmpty(message))
              return;

            // Nothing is queued and the count is untouched unless focus is granted.
            // GainTransientMayDuck lets other audio keep playing at lower volume.
            if(_synthesizer != null && _audioManager.RequestAudioFocus(_onAudioFocusChangeListener, 
                                          Stream.Music, AudioFocus.GainTransientMayDuck) == AudioFocusRequest.Granted)
            { 
                var paramDict = new Dictionary<string, string>();
                // Every utterance uses the same id, so the listener counts each completion alike.
                paramDict.Add("utteranceId", "stringId");

                var utteranceListener = new MyUtteranceProgressListener();
                _synthesizer.SetOnUtteranceProgressListener(utteranceListener);
                // Example: two messages queued back to back raise the count to 2 with one volume
                // save. The first OnDone lowers it to 1, and only the second restores volume and
                // focus.
                if(_speechCount == 0)
                {
                    _currentVolume = _audioManager.GetStreamVolume(Stream.Music);
                    _audioManager.SetStreamVolume(Stream.Music, (int)_volumeSetting, 0);
                } 
                _speechCount++;
                  
                // QueueMode.Add appends after any message still playing instead of interrupting
                // it.
                _synthesizer.Speak(message, QueueMode.Add, paramDict);

            }
        }

        public class FocusChangeListener:  Java.Lang.Object, AudioManager.IOnAudioFocusChangeListener
        {
            public void OnAudioFocusChange(AudioFocus focusChange)
            {
                switch(focusChange)
                {
                    case AudioFocus.Loss:
                        break;
                    case AudioFocus.Gain:
                        break;
                    case AudioFocus.LossTransientCanDuck:
                        
                        break;
                }
            }
        }

        public class MyUtteranceProgressListener : UtteranceProgressListener
        {
            public override void OnDone(string utteranceId)
            {
                Done();
            }

            public override void OnError(string utteranceId)
            {
                // Errors also call Done, so a failed utterance still lowers the count.
                Done();
            }

            public override void OnStart(string utteranceId)
            {
                
            }

            private void Done()
            {
                Speech._speechCount--;
                if(Speech._speechCount == 0)
                { 
                    Speech._audioManager.AbandonAudioFocus(Speech._onAudioFocusChangeListener);
                    Speech._audioManager.SetStreamVolume(Stream.Music, Speech._currentVolume, 0);
                }
             }
        }

    }
}
