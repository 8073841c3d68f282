/*
 * One calendar page: the day it shows, its tappable items, and the commands and refresh flag
 * assigned by the scheduler screen that builds it. The constructor takes only the model's
 * TargetDate; slots and commands are set afterwards.
 */
using CYRINO.Health.Core.Modules.Coach.Models;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler.Abstractions;
using CYRINO.Health.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler
{
    public class SchedulerTimeSlotsOverviewViewModel : AlbevanViewModel
    {
        DateTime _currentDate;
        bool _isRefreshing;
        /// <summary>
        /// Starts empty, so bindings never see a null list before the caller assigns the real
        /// slots.
        /// </summary>
        List<ISchedulerTimeSlotItem> _timeSlots = new List<ISchedulerTimeSlotItem>();

        public SchedulerTimeSlotsOverviewViewModel(SchedulerTimeSlotsOverviewModel model)
        {
            CurrentDate = model.TargetDate;
        }

        public DateTime CurrentDate
        {
            get { return _currentDate; }
            set { SetProperty(ref _currentDate, value); }
        }

        public List<ISchedulerTimeSlotItem> TimeSlots
        {
            get { return _timeSlots; }
            set { SetProperty(ref _timeSlots, value); }
        }

        /// <summary>
        /// Both commands are set by the scheduler screen, and the same click command instance is
        /// shared across all pages.
        /// </summary>
        public ICommand TimeSlotClickCommand { get; set; }

        public ICommand ReloadCommand { get; set; }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }
    }
}
