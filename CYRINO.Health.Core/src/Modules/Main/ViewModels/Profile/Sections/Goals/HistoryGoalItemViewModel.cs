/*
 * Row for a finished goal. The title shows the goal's start and end dates, the text is green, and
 * a tap opens the goal calendar with only the goal id, so no goal number reaches that screen.
 */
using MvvmCross.Platform;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Goals
{
    public class HistoryGoalItemViewModel : BaseGoalItemViewModel
    {
        public string EndDate { get; set; }
        public HistoryGoalItemViewModel(IUserGoalModel userGoal) : base(userGoal)
        {
            // Dates use a month/day/two-digit-year pattern, where "/" becomes the current
            // culture's date separator. With no end date the null-conditional gives null, which
            // interpolates as empty, so the title ends in "- " with nothing after it.
            Title = $"{UserGoal.StartDate.ToString("MM/dd/yy")} - {UserGoal.EndDate?.ToString("MM/dd/yy")}";
            ClickCommand = new AlbevanCommand(() =>
            {
                Mvx.Resolve<IAlbevanNavigationService>().Navigate<GoalCalendarViewModel, GoalCalendarViewModel.Parameters>(new GoalCalendarViewModel.Parameters()
                {
                    UserGoalId = UserGoal.Id
                });
            });

            // Stays null when the goal has no end date; the setter is public, so callers can
            // overwrite the value set here.
            EndDate = UserGoal.EndDate?.ToString("MM/dd/yy");
        }

        public override XStyle TitleStyle
        {
            get
            {
                return new XStyle()
                {
                    Text = AppRes.ColorGuide.Gray5,
                    Text_Pressed = AppRes.ColorGuide.Gray5,
                    Font = FontType.System_Regular,
                    Size = 12f,
                    LineHeight = 9f
                };
            }
        }

        public override XStyle TextStyle
        {
            get
            {
                return new XStyle()
                {
                    Text = AppRes.ColorGuide.Green,
                    Text_Pressed = AppRes.ColorGuide.Green,
                    Font = FontType.System_Regular,
                    Size = 17f,
                    LineHeight = 21f
                };
            }
        }
    }
}
