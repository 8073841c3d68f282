/*
 * Carries the list position of a history item; HistoricalWorkoutsViewModel removes the workout at
 * that index when it receives this message.
 */
using MvvmCross.Plugins.Messenger;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History.Messages
{
    public class WorkoutRemovedFromHistoricalMessage : MvxMessage
    {
        public int Index { get; private set; }

        public WorkoutRemovedFromHistoricalMessage(object sender, int index)
            : base(sender)
        {
            Index = index;
        }
    }
}
