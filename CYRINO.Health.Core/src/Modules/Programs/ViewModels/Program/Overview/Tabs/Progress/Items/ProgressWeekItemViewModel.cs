/*
 * Progress-list item for one program week. It holds the title, the goal text, an optional order
 * and a bindable list of daily stat items. Its styles are created per instance.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items
{
    public class ProgressWeekItemViewModel : BaseProgressItemViewModel
    {
        public string Title { get; set; }

        public string GoalText { get; set; }

        /// <summary>
        /// Nullable, so a week may have no order value.
        /// </summary>
        public int? Order { get; set; }

        public string DailyStats { get; } = "Daily\nStats";

        /// <summary>
        /// Raises change notification only when a different list is assigned. Changing the contents
        /// of the current list does not notify.
        /// </summary>
        public List<DailyStatsItemViewModel> Days
        {
            get => _days;
            set => SetProperty(ref _days, value);
        }

        public XColor SeparatorColor => AppRes.ColorGuide.Gray12;


        public XStyle TitleStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 12,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green
        };

        public XStyle GoalNameStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 17,
            LineHeight = 21,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            LetterSpacing = 0.3f
        };

        public XStyle DaylyStatsHeaderStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 12,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            LetterSpacing = 0.3f
        };

        /// <summary>
        /// Declared last but initialized before any constructor body runs, so Days starts as an
        /// empty list rather than null.
        /// </summary>
        private List<DailyStatsItemViewModel> _days = new List<DailyStatsItemViewModel>();
    }
}
