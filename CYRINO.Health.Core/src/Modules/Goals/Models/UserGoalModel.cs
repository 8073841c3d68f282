using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Core.Modules.Goals.Models
{
    public class UserGoalModel : MvxNotifyPropertyChanged, IUserGoalModel
    {
        private readonly DateTime _dismissedDateTimeLocal; // note this is in LOCAL date time to facilitate comparison with DateTime.Now in a simple way

        /// <summary>
        /// The id of this goal
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Start date of goal
        /// </summary>
        public DateTimeOffset StartDate { get; set; }

        /// <summary>
        /// End date of goal, if ended
        /// </summary>
        public DateTimeOffset? EndDate { get; set; }

        /// <summary>
        /// Text value of goal
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Category of goal
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// History of goal tracking actions
        /// </summary>
        public List<IUserGoalTrackingModel> UserGoalTrackingHistory { get; set; }

        /// <summary>
        /// Parent goal if existed
        /// </summary>
        public Guid? ParentGoalId { get; set; }

        public bool IsEnded => EndDate.HasValue;

        /// <summary>
        /// Count of positive tracking days
        /// </summary>
        public int PositiveTracksCount { get; set; }

        /// <summary>
        /// Count of negative tracking days
        /// </summary>
        public int NegativeTracksCount { get; set; }

        /// <summary>
        /// Count of untracked days
        /// </summary>
        public int UntrackedDaysCount { get; set; }

        /// <summary>
        /// An open goal runs up to the current moment, so counts and the calendar change as time
        /// passes.
        /// </summary>
        public DateTimeOffset LastDate => EndDate ?? DateTimeOffset.Now;

        public IUserGoalTrackingModel TodayTrackHistory => UserGoalTrackingHistory.FirstOrDefault(x => x.TrackingDate.Date == DateTimeOffset.Now.Date);
        public bool IsTodayTracked => TodayTrackHistory != null;

        /// <summary>
        /// Whether today's tracking reminder has been dismissed.
        /// </summary>
        public bool IsTodaysTrackDismissed => _dismissedDateTimeLocal.Date == DateTime.Now.Date;

        public UserGoalModel()
        {
        }
        public UserGoalModel(DBUserGoal dbUserGoal)
        {
            this.Id = dbUserGoal.Id;
			this.StartDate = dbUserGoal.StartDate??DateTimeOffset.Now;
            this.EndDate = dbUserGoal.EndDate;
            // Converted to local time once so the dismissed check can compare with DateTime.Now
            // dates directly.
            _dismissedDateTimeLocal = dbUserGoal.DismissedDateTime.ToLocalTime();
            this.Text = dbUserGoal.Text;
            this.Category = dbUserGoal.Category;
            this.ParentGoalId = dbUserGoal.ParentGoalId;
            this.UserGoalTrackingHistory = dbUserGoal.UserGoalTrackingHistory.Select(ugth => new UserGoalTrackingModel(ugth) as IUserGoalTrackingModel).ToList();
            // Drops entries after the goal end, or after now for an open goal, so counts never
            // include days beyond the last date.
            this.UserGoalTrackingHistory.RemoveAll(h => (h.TrackingDate > this.LastDate));
            UpdateCounts();
        }

        private void UpdateCounts()
        {
            PositiveTracksCount = UserGoalTrackingHistory.Count(t => t.Completed);
            NegativeTracksCount = UserGoalTrackingHistory.Count(t => !t.Completed);
            // Days are counted inclusive of both ends: a goal from the 1st to the 10th with 3 yes
            // and 2 no tracks leaves 10 - 5 = 5 untracked.
            var untrackedCount = this.LastDate.Date.Subtract(this.StartDate.Date).Days + 1 - PositiveTracksCount - NegativeTracksCount;
            if(
				(!UserGoalTrackingHistory.Any(x => (x.TrackingDate.Date == DateTime.Now.Date))//if goal does NOT contain UserGoalTrackingHistory related to today.
				)&&(!EndDate.HasValue))//and does not ended
			{
				// For the example above, an open goal not yet tracked today gives 4 untracked,
				// since today can still be tracked.
				untrackedCount -= 1;//then subtrack this day, because of possibility of tracking for today in future
			}
            // Clamped at zero, since extra tracks or today's subtraction can push the count
            // negative.
            UntrackedDaysCount = untrackedCount > 0 ? untrackedCount : 0;
        }


    }

}
