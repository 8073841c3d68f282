/*
 * Event data with the number of the zone the picker was showing when next or previous was pressed.
 */
using System;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones.Picker
{
    public class SelectFieldEventHandler : EventArgs
    {
        public int RequestFromZone { get; private set; }

        public SelectFieldEventHandler(int requestFromZone)
        {
            RequestFromZone = requestFromZone;
        }
    }
}
