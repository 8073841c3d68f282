/*
 * Wraps one slot model for display and booking. From and To come from the model at construction
 * and drive the Period text, while IsSlotLoading is on only during a booking call. Booking calls
 * the model, and any exception is turned into a status wrapper, so callers only inspect a status.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.Models;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler
{
    public class SchedulerTimeSlotItemViewModel : MvxNotifyPropertyChanged, ISchedulerTimeSlotItem
    {
        DateTime _from;
        DateTime _to;
        bool _isSlotLoading;

        public SchedulerTimeSlotModel Model { get; }

        /// <summary>
        /// Each instance gets its own style object, with a white-on-green enabled state and gray
        /// colors for the disabled state.
        /// </summary>
        public XStyle TimeSlotStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17f,
            Text = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Focused = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11
        };

        public SchedulerTimeSlotItemViewModel(SchedulerTimeSlotModel model)
        {
            Model = model;
            From = model.From;
            To = model.To;
        }

        public DateTime From
        {
            get => _from;
            // Period depends on both bounds, so changing either one raises it too.
            set
            {
                SetProperty(ref _from, value);
                RaisePropertyChanged(() => Period);
            }
        }

        public DateTime To
        {
            get => _to;
            set
            {
                SetProperty(ref _to, value);
                RaisePropertyChanged(() => Period);
            }
        }

        /// <summary>
        /// Uses the culture's short time pattern, upper-cased. Example: in en-US, 9:00 to 9:30
        /// gives "9:00 AM – 9:30 AM".
        /// </summary>
        public string Period => $"{From:t} – {To:t}".ToUpperInvariant();

        public bool IsSlotLoading
        {
            get => _isSlotLoading;
            set => SetProperty(ref _isSlotLoading, value);
        }

        /// <summary>
        /// Note the argument order: token first here, member id first on the model call.
        /// </summary>
        public async Task<SchedulerResponseWrapper<BookingInfo>> BookTimeSlotAsync(CancellationToken token, string memberId)
        {
            try
            {
                IsSlotLoading = true;
                return await Model.BookTimeSlotAsync(memberId, token);                
            }
            catch (OperationCanceledException)
            {
                return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.RequestCanceled);
            }
            catch (AggregateException ex)
            {
                Logger.Error(ex.Message);
                return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.Undefined);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.Undefined);
            }
            finally
            {
                // Runs on success, cancellation and error alike, so the slot never stays marked as
                // loading after the call ends.
                IsSlotLoading = false;
            }
        }
    }
}
