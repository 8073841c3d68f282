/*
 * Messenger message announcing a change in a cardio workout session's state, identified by local
 * key and template id.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Messages
{
    public class CardioWorkoutEventsMessage : MvxMessage
    {

        public CardioWorkoutEventsMessage(
            object sender, string localKey, int templateId, SessionState state) : base(sender)
        {
            LocalKey = localKey;
            TemplateId = templateId;
            State = state;
        }

        public string LocalKey { get; }

        public int TemplateId { get; }

        public SessionState State { get; }

        public const int ManualWorkoutTemplateId = -253;

        /// <summary>
        /// Unknown is 0, so a default SessionState reads as Unknown.
        /// </summary>
        public enum SessionState
        {
            Unknown = 0,
            Started = 1,
            Finished = 2,
            Canceled=3
        }

    }
}
