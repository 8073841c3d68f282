/*
 * Progress-list item for one cardio workout. The constructor copies the identifiers and dates from
 * the workout result and formats the display strings. For example, a run ending on 5 March 2024
 * shows "3/05/24" in the invariant culture, and a distance of 3.1 shows "3.1 mi".
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Workout;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public class ProgressRunItemViewModel : BaseProgressItemViewModel
    {
        public WorkoutType WorkoutType { get; set; }

        public string UserWorkoutKey { get; set; }

        public DateTime DateCreated { get; private set; }

        public DateTime DateEnded { get; private set; }

        public string DateText { get; set; }

        public string TitleText { get; set; }

        public string DistanceText { get; set; }

        public string DurationText { get; set; }

        public string AveragePaceText { get; set; }

        public double Distance { get; set; }

        public ProgressRunItemViewModel(string title, ICardioWorkoutResult workoutResult)
        {
            DateCreated = workoutResult.DateCreated;
            DateEnded = workoutResult.DateEnded;
            WorkoutType = workoutResult.Type;
            UserWorkoutKey = workoutResult.LocalKey;
            DateText = workoutResult.DateEnded.ToString("M/dd/yy",
                CultureInfo.InvariantCulture);
            TitleText = title;
            Distance = workoutResult.Distance_Miles;
            DistanceText = $"{Distance} mi";
            // The "hh" specifier prints only the hours part of the TimeSpan. A 25-hour duration
            // would therefore show as 01:00:00.
            DurationText = workoutResult.Duration.ToString(@"hh\:mm\:ss");
            // Converts minutes per mile to the unit passed to PaceToMinSec by multiplying by 60.
            // For example, a pace of 8.5 becomes 510.
            AveragePaceText = PaceCalculateHelper.PaceToMinSec(workoutResult.AveragePace_MinPerMile * 60);
        }


        /// <summary>
        /// Static, so every run item shares the same style instances.
        /// </summary>
        public static XStyle DateStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green
        };

        public static XStyle TitleStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17,
            LineHeight = 12,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            LetterSpacing = 0.3f
        };

        public static XStyle DescriptionValueStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 9,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            LetterSpacing = 0.2f
        };
    }
}
