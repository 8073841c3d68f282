/*
 * A messenger message saying that a workout of a given type and int ID was marked or unmarked. The
 * protected setters on Type and Marked let subclasses fill them in after using the sender-only
 * constructor.
 */
using CYRINO.Health.Core.Enums;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites.Messages
{
    public class WorkoutMarkedMessage : MvxMessage
    {
        public WorkoutType Type { get; protected set; }

        public int ID { get; private set; }

        public bool Marked { get; protected set; }
        
        public WorkoutMarkedMessage(object sender) : base(sender) { }

        public WorkoutMarkedMessage(object sender, WorkoutType type, int id, bool marked) : base(sender)
        {
            Type = type;
            ID = id;
            Marked = marked;
        }
    }
}
