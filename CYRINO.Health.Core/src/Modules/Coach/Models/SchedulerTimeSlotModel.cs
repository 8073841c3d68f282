/*
 * Represents one bookable start time that may map to several events. It books the slot by
 * re-reading the schedule around the slot, picking the first of its events still valid for the
 * member, and asking the data manager to book that event. When the server answered, the outcome is
 * a BookingInfo in a Success wrapper; when the request failed, only the network status is
 * returned.
 */
using System.Threading;
using CYRINO.Health.Core.Enums;
using System.Threading.Tasks;
using System.Collections.Generic;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Interfaces;
using System;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
	public class SchedulerTimeSlotModel
	{
		private readonly ICoachSchedulerDataManager _coachSchedulerDataManager;

		public DateTime From { get; set; }

		public DateTime To { get; set; }

		/// <summary>
		/// Ids of all events that share this start time; booking any one of them books the slot.
		/// </summary>
		public List<string> EventIds { get; set; }

		public SchedulerTimeSlotModel(ICoachSchedulerDataManager coachSchedulerDataManager, DateTime from, DateTime to, List<string> eventIds)
		{
			_coachSchedulerDataManager = coachSchedulerDataManager;
			From = from;
			To = to;
			EventIds = eventIds;
		}

		public async Task<SchedulerResponseWrapper<BookingInfo>> BookTimeSlotAsync(string memberId, CancellationToken token)
		{
			var bookingInfo = new BookingInfo();

			// Re-reads the schedule one day either side of the slot, so the check below uses
			// current data rather than the list loaded earlier.
			var response = await _coachSchedulerDataManager.GetCoachConsultationsAsync(From.AddDays(-1), To.AddDays(1)).ConfigureAwait(false);
			token.ThrowIfCancellationRequested();

			if (response.Failed)
			{
				return new SchedulerResponseWrapper<BookingInfo>(response.Status);
			}

			var currentEventId = response.Result.FirstOrDefault(r => EventIds.Contains(r.Id) && r.IsValidForMember(memberId))?.Id;

			// When no event of the slot is still valid, the result is reported as
			// AlreadyRegistered under a Success network status, so callers must check State.
			if (currentEventId.IsEmpty())
			{
				bookingInfo.State = BookingState.Failed;
				bookingInfo.BadRequestValidationError = BadRequestValidationError.AlreadyRegistered;

				return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.Success, bookingInfo);
			}

			token.ThrowIfCancellationRequested();
			var bookResponse = await _coachSchedulerDataManager.BookConsultationAsync(currentEventId, token);

			switch (bookResponse.Status)
			{
				case NetworkStatus.Success:
					// A booking that succeeds after cancellation was requested is removed again,
					// using CancellationToken.None so the removal itself is not cut short, and the
					// cancellation is then thrown.
					if (token.IsCancellationRequested)
					{
						await _coachSchedulerDataManager.RemoveBookingAsync(bookResponse.Result.Id, CancellationToken.None);

						token.ThrowIfCancellationRequested();
					}

					// A bad request still counts as a network Success, and the first reason the
					// server gave becomes the validation error.
					if (bookResponse.HttpStatus == System.Net.HttpStatusCode.BadRequest)
					{
						bookingInfo.State = BookingState.Failed;
						bookingInfo.BadRequestValidationError = bookResponse.BadRequestMessage.FirstReason;
						return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.Success, bookingInfo);
					}

					bookingInfo.State = BookingState.Success;
					bookingInfo.Reservation = bookResponse.Result;
					return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.Success, bookingInfo);

				default:
					return new SchedulerResponseWrapper<BookingInfo>(bookResponse.Status);
			}
		}
	}
}
