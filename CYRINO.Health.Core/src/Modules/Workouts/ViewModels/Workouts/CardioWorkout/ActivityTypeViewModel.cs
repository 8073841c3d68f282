/*
 * Lets the user pick one workout session type from a list and returns that choice to the screen
 * that opened it. Initialize reads the incoming parameter's SessionType and builds the list with
 * the matching item preselected. ItemSelected keeps exactly one item selected, and Save closes the
 * screen with the chosen type, or Generic if none is selected. Cancel closes the screen without
 * passing a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class ActivityTypeViewModel : AlbevanViewModelResult<ActivityTypeViewModel.ActivityParameter, ActivityTypeViewModel.ActivityParameter>
    {
        public ActivityTypeViewModel()
        {
            SelectItemCommand = new AlbevanCommand<ActivityTypeItemViewModel>(ItemSelected);
            SaveCommand = new AlbevanCommand(Save);
            // Unlike Save, this passes no ActivityParameter back to the caller.
            CancelCommand = new AlbevanAsyncCommand(() => NavigationService.Close<ActivityParameter>(this));
        }

        public ICommand SelectItemCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand CancelCommand { get; }

        public List<ActivityTypeItemViewModel> Activities { get; set; }

        public override Task Initialize()
        {
            // Parameter must be set before Initialize runs, because a null Parameter throws here.
            var type = Parameter.SessionType;
            CreateList(type);
            return base.Initialize();
        }

        private void CreateList(WorkoutSessionType preselectedType)
        {
            // Undefined is left out of the list. OrderByDescending on a bool puts Generic first,
            // since true sorts after false and the order is reversed. ThenBy then sorts the
            // remaining types by enum name, not by display Name.
            var activities = Enum.GetValues(typeof(WorkoutSessionType)).Cast<WorkoutSessionType>()
                                 .Where(x => x != WorkoutSessionType.Undefined)
                                 .OrderByDescending(x => x == WorkoutSessionType.Generic)
                                 .ThenBy(x => x.ToString())
                                 .ToList()
                                 .Select(WorkoutSessionTypeModel.GetByType)
                                 .Select(model => new ActivityTypeItemViewModel()
                                 {
                                     Name = model.Name,
                                     Type = model.SessionType,
                                     IsSelected = preselectedType == model.SessionType
                                 });
            // The Select chain is lazy, so the models and item view models are only created when
            // this list is built.
            Activities = new List<ActivityTypeItemViewModel>(activities);
        }

        private void Save()
        {
            // If nothing is selected, Generic is returned. This happens, for example, when the
            // preselected type was Undefined, which has no entry in the list.
            var sessionType = Activities.FirstOrDefault(a => a.IsSelected)?.Type ?? WorkoutSessionType.Generic;
            NavigationService.Close(this, new ActivityParameter(sessionType));
        }

        private void ItemSelected(ActivityTypeItemViewModel item)
        {
            // Clearing the previous selection first keeps at most one item selected. If the user
            // taps the item that is already selected, it is cleared and then set again.
            var lastSelected = Activities.FirstOrDefault(a => a.IsSelected);
            if (lastSelected != null)
                lastSelected.IsSelected = false;
            item.IsSelected = true;
        }

        /// <summary>
        /// The same type is used both for the input parameter and for the result.
        /// </summary>
        public class ActivityParameter : AlbevanViewModelParameter
        {
            public ActivityParameter(WorkoutSessionType sessionType)
            {
                SessionType = sessionType;
            }

            public  WorkoutSessionType SessionType { get; set; }
        }
    }
}
