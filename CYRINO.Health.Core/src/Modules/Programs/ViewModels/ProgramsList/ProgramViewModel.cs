/*
 * Wraps one program status record as a bindable tile for the programs list. The constructor copies
 * the record's ids and dates into properties. It then builds a lowercase duration label and, from
 * the record's CurrentStatus, picks a per-platform icon name and a label that shows either the
 * duration or the completion date.
 */
using System;
using CYRINO.ProgramService.Dto;
using CYRINO.Health.Core.Extensions;
using System.Globalization;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList
{
    public class ProgramViewModel : MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged
    {

        /// <summary>
        /// Holds the record passed to the constructor; the status switch below reads CurrentStatus
        /// from it rather than from a copied property.
        /// </summary>
        public readonly IUserProgramStatusInfoModel ProgramStatusModel;

        public ProgramViewModel(IUserProgramStatusInfoModel programStatusInfo)
        {
            ProgramStatusModel = programStatusInfo;
            UserProgramStatusId = programStatusInfo.UserProgramStatusId;
            // Value and interval are joined with a space and the whole text is lowercased, so a
            // value of 4 with an interval that renders as "Weeks" gives "4 weeks".
            Duration = $"{programStatusInfo.Program.DurationValue} {programStatusInfo.Program.DurationInterval}".ToLower();
            ImageUrl = programStatusInfo.Program.TileImageUrl;
            ProgramId = programStatusInfo.ProgramId;
            LastActivityDateTime = programStatusInfo.LastActivityDate;
            ComletedDateTime = programStatusInfo.CompletedDateTime;

            // Only Completed and Premium set an icon name; any other status leaves
            // ProgramStatusIconPath null and shows the duration text.
            switch (ProgramStatusModel.CurrentStatus)
            {
                case Modules.Programs.Enums.ProgramStatus.Completed:
                    ProgramStatusIconPath = AppRes.Platform == PlatformType.Android ? "programlist_program_icon_completed_checkmark" : "icon_completed_check_filled_white";
                    // A completed record with no completion date leaves DurationOrCompletedDate
                    // null; it does not fall back to the duration.
                    if (ComletedDateTime.HasValue)
                    {
                        // The invariant culture keeps the two-digit month/day/year order and slash
                        // separators whatever the device locale is.
                        DurationOrCompletedDate = "Completed " + ComletedDateTime.Value.ToString("MM/dd/yy", CultureInfo.InvariantCulture);
                    }
                    break;
                case Modules.Programs.Enums.ProgramStatus.Premium:
                    ProgramStatusIconPath = AppRes.Platform == PlatformType.Android ? "lockedOutline" : "icon_locked_white";
                    DurationOrCompletedDate = Duration;
                    break;
                default:
                    DurationOrCompletedDate = Duration;
                    break;
            }
        }

        public Guid ProgramId { get; set; }
        public Guid UserProgramStatusId { get; set; }

        public DateTime? LastActivityDateTime { get; set; }

        public DateTime? ComletedDateTime { get; set; }

        /// <summary>
        /// Built once per tile from the shared color guide; every state uses the same text and
        /// background color, so the label looks the same when pressed, focused or disabled.
        /// </summary>
        public XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.White3,
            Background_Focused = AppRes.ColorGuide.White3,
            Background_Pressed = AppRes.ColorGuide.White3,
            Background_Disabled = AppRes.ColorGuide.White3,
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = .2f,
            LineHeight = 9
        };

        private string _imageUrl;
        public string ImageUrl
        {
            get { return _imageUrl; }
            set { SetProperty(ref _imageUrl, value); }
        }

        private string _duration;
        public string Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }

        private string _durationOrCompletedDate;
        public string DurationOrCompletedDate
        {
            get { return _durationOrCompletedDate; }
            set { SetProperty(ref _durationOrCompletedDate, value); }
        }

        private string _icon;
        public string ProgramStatusIconPath
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value); }
        }
        /// <summary>
        /// Computed from ProgramStatusIconPath, which only the Completed and Premium branches set;
        /// it has no backing field and raises no change notification of its own.
        /// </summary>
        public bool IsNeedToDisplayProgramStatusIcon => !ProgramStatusIconPath.IsEmpty();
    }
}
