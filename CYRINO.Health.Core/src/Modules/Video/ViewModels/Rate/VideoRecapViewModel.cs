/*
 * Turns one workout history entry into a read-only recap screen. Navigation passes a history id in
 * VideoRecapParameters, and Initialize copies it and calls UpdateRecap. UpdateRecap reads the row
 * through the video database service, fills the title, rating, notes, completion time and video
 * id, then raises one change notice for every property. RepeatCommand needs the VideoId that
 * UpdateRecap stores, so it depends on Initialize having run first. The styles are fixed when the
 * object is built and only read by the view.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.ViewModels.Details;
using CYRINO.Health.Core.Modules.Video.ViewModels.History;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Rate
{
    /// <summary>
    /// Post-workout summary for one history entry, shown under the Training tab.
    /// </summary>
    [BottomNavigation(TabBarType.Training)]
    public class VideoRecapViewModel : AlbevanViewModel<VideoRecapViewModel.VideoRecapParameters>
    {
        /// <summary>
        /// Read only in UpdateRecap, which is the only place data enters this view model.
        /// </summary>
        private readonly IVideoDBService _videoDbService;
        /// <summary>
        /// Both command fields are filled lazily on first read and then cached, so every binding
        /// gets the same instance.
        /// </summary>
        private ICommand _repeatCommand;
        private ICommand _viewHistoryCommand;

        public XStyle RecupCardStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Focused = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            BorderColor = AppRes.ColorGuide.Gray10,
            BorderColor_Pressed = AppRes.ColorGuide.Gray10,
            BorderColor_Focused = AppRes.ColorGuide.Gray10,
            BorderWidth = 1
        };

        public XStyle TitleStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = 0.3f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4
        };

        public XStyle TextStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            Text = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            LetterSpacing = 0.2f,
            LineHeight = 18,
        };

        public XStyle SubheaderStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
        };

        public XStyle HeaderStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 12,
            Text = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
        };

        public XStyle BackButtonStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green
        };

        public VideoRecapViewModel(IVideoDBService videoDbService)
        {
            _videoDbService = videoDbService;
            AnalyticsTitle = "Video Recap";
            DisplayTitle = "Video Recap";
        }

        /// <summary>
        /// Loads the recap synchronously from the database before base initialization runs.
        /// </summary>
        public override System.Threading.Tasks.Task Initialize()
        {
            // Parameter is set by navigation before Initialize runs. Copying it here lets
            // UpdateRecap look up the row through the public property.
            VideoHistoryId = Parameter.VideoHistoryId;
            UpdateRecap();


            // Base initialization runs only after the recap is filled, so the bound values already
            // hold the loaded data.
            return base.Initialize();
        }

        public int VideoHistoryId { get; set; }
        public string VideoId { get; set; }
        // Video Historty properties
        public string Title { get; set; }
        public string WorkoutNotes { get; set; }
        public DateTime CompletedDateTime { get; set; }
        /// <summary>
        /// Copied unchanged from the stored VideoRating, with no range check here.
        /// </summary>
        public int RateValue { get; set; }
        /// <summary>
        /// Formatted with the current culture, e.g. "Completed: 3/07/24 02:05 PM".
        /// </summary>
        public string CompletedDateTimeString => $"Completed: {CompletedDateTime:M/dd/yy hh:mm tt}";
        /// <summary>
        /// Set in UpdateRecap from the trimmed notes. Notes of "  " trim to "", which gives false
        /// and hides the heading; null notes also give false.
        /// </summary>
        public bool IsWorkoutNotesTitleVisible { get; set; }

        /// <summary>
        /// Replaces the recap page with the player, so back from the replay does not return to this
        /// recap.
        /// </summary>
        public virtual ICommand RepeatCommand => _repeatCommand ?? (_repeatCommand = new AlbevanCommand(() =>
        {
            base.NavigationService.Replace<VideoRecapViewModel, WorkoutVideoViewModel, WorkoutVideoViewModel.WorkoutVideoViewModelParameters>(new WorkoutVideoViewModel.WorkoutVideoViewModelParameters
            {
                VideoId = this.VideoId
            });
        }));

        /// <summary>
        /// Navigate pushes the history list on top of this page, so back returns to the recap,
        /// unlike the Replace in RepeatCommand.
        /// </summary>
        public virtual ICommand ViewHistoryCommand => _viewHistoryCommand ?? (_viewHistoryCommand = new AlbevanCommand(() =>
        {
            NavigationService.Navigate<VideoHistoryViewModel>();
        }));

        /// <summary>
        /// A missing history row or a video without a title throws, is logged and leaves the
        /// properties at their defaults.
        /// </summary>
        private void UpdateRecap()
        {
            try
            {
                // The row is read synchronously, so this call holds up Initialize until the
                // database lookup returns.
                var history = _videoDbService.GetVideoHistory(VideoHistoryId);
                // Only a null Video is guarded; a null Title throws.
                Title = history.Video?.Title.Trim();
                RateValue = history.VideoRating;
                WorkoutNotes = history.Comment?.Trim();
                CompletedDateTime = history.SeenTime;
                // Worked case: Comment "Felt good " gives WorkoutNotes "Felt good" and true;
                // Comment null gives null and false.
                IsWorkoutNotesTitleVisible = !string.IsNullOrWhiteSpace(WorkoutNotes);
                // Stored so RepeatCommand can open the same video again.
                VideoId = history.VideoId;
                // Properties are plain auto-properties, so one change notice for all is what
                // refreshes the bindings.
                this.RaiseAllPropertiesChanged();
            }
            catch (Exception e)
            {
                // Only the message is logged. Fields set before the failure keep their values, and
                // later ones stay at their defaults.
                Logger.Error($"UpdateRecap. error: {e.Message}");
            }
        }

        /// <summary>
        /// Fixed labels are exposed as properties so the view can bind them like the loaded values.
        /// </summary>
        public string SubHeaderName => "Workout notes";
        public string VideoCompleted => "Video Completed";

        /// <summary>
        /// Navigation carries this type into Initialize; its VideoHistoryId is the key for the
        /// database lookup.
        /// </summary>
        public class VideoRecapParameters : AlbevanViewModelParameter
        {
            public int VideoHistoryId { get; set; }
        }
    }
}
