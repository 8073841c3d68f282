/*
 * Reports that a video workout, identified by a string ID, was marked or unmarked. Its own ID
 * hides the base int ID, which stays 0 when the message is read as a WorkoutMarkedMessage.
 */
using CYRINO.Health.Core.Enums;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites.Messages
{
    public class VideoWorkoutMarkedMessage : WorkoutMarkedMessage
    {
        public string ID { get; private set; }
        
        public VideoWorkoutMarkedMessage(object sender, WorkoutType type, string id, bool marked) : base(sender)
        {
            Type = type;
            ID = id;
            Marked = marked;
        }
    }
}
