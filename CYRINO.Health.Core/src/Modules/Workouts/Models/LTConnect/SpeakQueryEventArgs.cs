/*
 * Event data for speech requests, carrying the text to speak as a string array.
 */
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class SpeakQueryEventArgs : EventArgs
    {
        /// <summary>
        /// Wraps the single message in a one-element array, so Messages is never null after
        /// construction.
        /// </summary>
        public SpeakQueryEventArgs(string message)
        {
            Messages = new[]{ message };
        }

        public string[] Messages { get; set; }
    }
}
