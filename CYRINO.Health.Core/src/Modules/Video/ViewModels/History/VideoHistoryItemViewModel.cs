/*
 * Builds one row of the video watch history. Each row holds fixed text and background styles, the
 * entry's id, title and seen time, and a formatted time string. It also has a command that opens
 * the recap screen for that entry. The history list creates these rows from database records, and
 * a row loads nothing itself.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Video.ViewModels.Rate;
using CYRINO.Health.Core.Resources;
using static CYRINO.Health.Core.Resources.AppRes;
using CYRINO.Health.Core.ViewModels;
using System;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.History
{
	public class VideoHistoryItemViewModel : AlbevanViewModel
	{
        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = ColorGuide.Gray4,
            Text_Pressed = ColorGuide.Gray4,
            Text_Disabled = ColorGuide.Gray4,
            Background = ColorGuide.Transparent,
            Background_Pressed = ColorGuide.Transparent,
            Background_Disabled = ColorGuide.Transparent,
            Font= FontType.System_Regular,
            Size = 17,
        };

        public XStyle DateAndroidStyle { get; } = new XStyle
        {
            Text = ColorGuide.Gray5,
            Text_Pressed = ColorGuide.Gray5,
            Text_Disabled = ColorGuide.Gray5,
            Background = ColorGuide.Transparent,
            Background_Pressed = ColorGuide.Transparent,
            Background_Disabled = ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12,
        };

        public XStyle BackgroundStyle { get; } = new XStyle
        {
            Background  = ColorGuide.White,
            Background_Pressed = ColorGuide.Gray10,
            Background_Disabled = ColorGuide.White,
            Background_Focused = ColorGuide.Gray10,
        };

        public VideoHistoryItemViewModel(int videoHistoryId, string title, DateTime seenDateTime)
        {
            VideoHistoryId = videoHistoryId;
            Title = title;
            SeenDateTime = seenDateTime;
        }

        public int VideoHistoryId { get; set; }

        public string Title { get; set; }

        public DateTime SeenDateTime { get; set; }

        /// <summary>
        /// The format gives the month without a leading zero, a two-digit day and year, then the
        /// 12-hour time, and ToUpper makes the AM/PM designator capitals. The string is rebuilt on
        /// every read, and nothing raises a change notification when SeenDateTime changes.
        /// </summary>
        public string SeenDateTimeString => SeenDateTime.ToString("M/dd/yy hh:mm tt").ToUpper();

        private ICommand _selectVideoCommand;

        public ICommand SelectVideoCommand
		{
			get
			{
				// The command is created once and cached. The lambda reads VideoHistoryId when it
				// runs, so whatever value that property holds at execution time is the id sent to
				// the recap screen.
				return _selectVideoCommand ?? (_selectVideoCommand = new AlbevanCommand(() =>
		        {
					NavigationService.Navigate<VideoHistoryRecapViewModel, VideoRecapViewModel.VideoRecapParameters>(new VideoRecapViewModel.VideoRecapParameters{ VideoHistoryId = this.VideoHistoryId});
                }));
			}
		}
	}
}
