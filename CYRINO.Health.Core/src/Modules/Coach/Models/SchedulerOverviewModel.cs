/*
 * Loads coach consultation slots for the 30 days starting tomorrow, keeps those valid for the
 * current member, and groups them into one overview per local calendar day. Each overview holds
 * one time-slot model per distinct start time, carrying every event id that shares that start. The
 * days are sorted ascending and returned in a response wrapper; when the load fails, only its
 * status is passed on. GetFirstAvailableDate then picks which day to show: the selected date if it
 * lies in the bookable window and has an overview, otherwise the first listed day, moving forward
 * to the next day with slots when the chosen day has none.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using MvvmCross.Platform;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public class SchedulerOverviewModel
    {
		/// <summary>
		/// Sets the length of the search window, the list's initial capacity and the upper bound
		/// used by IsDateValid.
		/// </summary>
		public const int MaxAvailableDaysInFutureForSchedules = 30;

		private readonly ICoachSchedulerDataManager _coachSchedulerDataManager;

		public SchedulerOverviewModel(ICoachSchedulerDataManager coachSchedulerDataManager)
		{
			_coachSchedulerDataManager = coachSchedulerDataManager;
		}

		public DateTime MinDate => DateTime.Today;

		public DateTime MaxDate => DateTime.MaxValue;

		public async Task<ResponseWrapper<List<SchedulerTimeSlotsOverviewModel>>> GetAvailableCoachConsultationsAsync(CancellationToken token)
		{
			var overviews = new List<SchedulerTimeSlotsOverviewModel>(MaxAvailableDaysInFutureForSchedules);

			// The search starts at midnight tomorrow, so slots for today are never loaded.
			DateTime startSearch = DateTimeOffset.Now.Date.AddDays(1);
			var dates = await _coachSchedulerDataManager.GetCoachConsultationsAsync(startSearch, startSearch.AddDays(MaxAvailableDaysInFutureForSchedules));

			if (dates.Success)
			{
				List<CoachCallSlot> consultationSlots = dates.Result;

				// Any failure while building, including resolving the membership service, is
				// handled here, and the overviews gathered so far are still returned with Success.
				try
				{
					var currentMemberId = Mvx.Resolve<IMembershipService>().CurrentMember.MembershipId;

					// Slots are bucketed by the local date of their start time, and the buckets
					// are ordered so later code can treat list order as date order.
					foreach (var consultationGroup in consultationSlots
																	.Where(x => x.IsValidForMember(currentMemberId))
																	.GroupBy(result => result.StratTime.LocalDateTime.Date)
																	.OrderBy(x => x.Key)
																	.ToList())
					{
						// A failure in one day is handled here, so that day is skipped while the
						// remaining days are still built.
						try
						{
							// Slots with the same start time merge into one model whose end time
							// comes from the first of them; three slots at 10:00 with ids a, b and
							// c become one model with EventIds [a, b, c].
							var groupedByStartDate = consultationGroup.GroupBy(u => u.StratTime);

							var slots = new List<SchedulerTimeSlotModel>();
							foreach (var timeSlot in groupedByStartDate)
							{
								var model = timeSlot.FirstOrDefault();
								if (model != null)
								{
									var schedulerModel = new SchedulerTimeSlotModel(
										_coachSchedulerDataManager,
										model.StratTime.LocalDateTime,
										model.EndTime.LocalDateTime,
										timeSlot.Select(s => s.Id).ToList());

									slots.Add(schedulerModel);
								}
							}
							// Days that produced no slots are not added, so every overview built
							// here has at least one slot.
							if (slots.Any())
							{
								overviews.Add(new SchedulerTimeSlotsOverviewModel(consultationGroup.Key, slots));
							}
						}
						catch (Exception error)
						{
							error.HandleException();
						}
					}
				}
				catch (Exception error)
				{
					error.HandleException();
				}

				return new ResponseWrapper<List<SchedulerTimeSlotsOverviewModel>>(NetworkStatus.Success, overviews);
			}

			return new ResponseWrapper<List<SchedulerTimeSlotsOverviewModel>>(dates.Status);
		}

        /// <summary>
        /// Returns today only when the list is empty, because GetScheduleOverviewForDate finds a
        /// match whenever the list has entries.
        /// </summary>
        public DateTime GetFirstAvailableDate(List<SchedulerTimeSlotsOverviewModel> overviews, DateTime selectedDate)
        {
            var overviewForDate = GetScheduleOverviewForDate(overviews, selectedDate);

            if (overviewForDate == null)
            {
                return DateTime.Today;
            }

            if (!overviewForDate.HasAvailableTimeSlots)
            {
                // When no later day has slots, the caller's own selectedDate is returned
                // unchanged.
                return GetNextAvailableScheduleOverview(overviews, overviewForDate.TargetDate)?.TargetDate ?? selectedDate;
            }
            else
            {
                return overviewForDate.TargetDate;
            }
        }

        /// <summary>
        /// The recursion happens at most once: the second call passes a date taken from the list
        /// itself, so it always matches. With an empty list, the first available date is default
        /// and null is returned without recursing.
        /// </summary>
        private SchedulerTimeSlotsOverviewModel GetScheduleOverviewForDate(List<SchedulerTimeSlotsOverviewModel> overviews, DateTime selectedDate)
        {
            var firstAvailabileDate = GetAvailableDates(overviews).FirstOrDefault();

            var dateToSelect = IsDateValid(selectedDate) ? selectedDate : firstAvailabileDate;

            var result = overviews.FirstOrDefault(s => s.TargetDate.Date == dateToSelect.Date);

            if (result == null && overviews.Count > 0)
            {
                return GetScheduleOverviewForDate(overviews, firstAvailabileDate);
            }

            return result;
        }

        private bool IsDateValid(DateTime date)
        {
            // Counting today as day 0, only dates on days 1 through 30 pass; midnight of day 31
            // fails because the upper bound is strict.
            return date != default(DateTime) && date.Date != DateTime.Today && date > DateTime.Today && date < DateTime.Today.AddDays(MaxAvailableDaysInFutureForSchedules + 1);
        }

        public List<DateTime> GetAvailableDates(List<SchedulerTimeSlotsOverviewModel> overviews)
        {
            // Keeps list order, so the first entry is the earliest day when the list comes from
            // GetAvailableCoachConsultationsAsync.
            return overviews.Select(overview => overview.TargetDate.Date).ToList();
        }

        private SchedulerTimeSlotsOverviewModel GetNextAvailableScheduleOverview(List<SchedulerTimeSlotsOverviewModel> overviews, DateTime selectedDate)
        {
            // Relies on ascending list order to return the nearest later day with slots rather
            // than just any of them.
            return overviews.FirstOrDefault(o => o.TargetDate.Date > selectedDate.Date && o.HasAvailableTimeSlots);
        }
    }
}
