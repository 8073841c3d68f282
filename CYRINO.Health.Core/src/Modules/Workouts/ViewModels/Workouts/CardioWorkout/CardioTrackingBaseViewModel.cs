/*
 * Holds a metabolic profile and a heart rate for cardio tracking screens. Every heart rate
 * assignment raises a change notification, even when the value is unchanged, so bound views
 * refresh.
 */
using System.Linq.Expressions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.Models;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioTrackingBaseViewModel : AlbevanViewModel
    {
        public MetabolicProfileModel Profile { get; set; }

        private int _heartRate;
        public virtual int HeartRate
        {
            get => _heartRate;
            set
            {
                _heartRate = value;
                RaisePropertyChanged(() => HeartRate);
            }
        }
    }
}
