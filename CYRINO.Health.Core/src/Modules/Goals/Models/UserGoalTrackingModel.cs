/*
 * Holds one day's tracking result for a user goal and maps the database record into it, keeping
 * the outcome as a "yes" or "no" string. It also supplies static encouragement text for a tracked
 * result, picked from a fixed list keyed by whether the goal was achieved.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Goals.Models
{
    public class UserGoalTrackingModel : MvxNotifyPropertyChanged, IUserGoalTrackingModel
    {
        public const string TrackingPositiveResult = "yes";
        public const string TrackingNegativeResult = "no";

		public Guid UserGoalId { get; set; }

		public string Result { get; set; }

		public DateTimeOffset TrackingDate { get; set; }

		/// <summary>
		/// Lowercases before comparing, so a Result later set to "YES" still counts as completed,
		/// and any text other than "yes" counts as not completed.
		/// </summary>
		public bool Completed => Result.ToLowerInvariant() == TrackingPositiveResult;

		/// <summary>
		/// A database Result counts as completed only when it is exactly "yes"; a missing tracking
		/// date becomes DateTimeOffset.MinValue.
		/// </summary>
		public UserGoalTrackingModel(DBUserGoalTracking dbModel):this(dbModel.UserGoalId, dbModel.Result == "yes", dbModel.TrackingDate ?? DateTimeOffset.MinValue)
		{
		}

		public UserGoalTrackingModel(Guid userGoalId, bool completed, DateTimeOffset trackingDate)
		{
			UserGoalId = userGoalId;
			// Normalizes the stored Result to one of the two constants whatever the source text
			// was.
			Result = completed?TrackingPositiveResult:TrackingNegativeResult;
			TrackingDate = trackingDate;
		}

        #region GoalTrackResultMessageLogic

        /// <summary>
        /// Static, so the last message returned is shared across all instances and calls.
        /// </summary>
        private static string _prevValue = string.Empty;

        protected static Dictionary<bool, List<string>> GoalMessagesDictionary = new Dictionary<bool, List<string>>()
        {
            {   //Achieved messages list 
                true,
                new List<string>()
                {
                    "Can you hear us cheering?",
                    "Nice work!",
                    "Seriously, we’re impressed.",
                    "Woo! You got this.",
                    "Nice! We knew you could do it.",
                    "Wow! You’re rockin’ this.",
                    "Good job!"
                }
            },
            {   //Not achieved messages list
                false,
                new List<string>()
                {
                    "We're about progress, not perfection."
                }
            }
        };

        /// <summary>
        /// Passes the previously returned message to PickRandom and stores the new pick for the
        /// next call; the not-achieved list has one entry.
        /// </summary>
        public static string GetGoalMessage(bool isAchived) => _prevValue = GoalMessagesDictionary[isAchived].PickRandom(_prevValue);

        #endregion
    }




}
