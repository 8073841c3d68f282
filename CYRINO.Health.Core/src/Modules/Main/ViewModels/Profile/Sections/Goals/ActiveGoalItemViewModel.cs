/*
 * Row for a goal that is still in progress. It labels the row with the goal's position number and,
 * when tapped, logs an analytics action and opens the goal calendar, passing both the goal id and
 * that number. Its green title and gray text are the reverse of the history row's colors.
 */
using MvvmCross.Platform;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Goals
  {
    public class ActiveGoalItemViewModel : BaseGoalItemViewModel
    {
       

        /// <summary>
        /// goalNumber is used as given, with no range check: passing 2 gives the title "Goal #2"
        /// and sends 2 on to the calendar.
        /// </summary>
        public ActiveGoalItemViewModel(IUserGoalModel userGoal, int goalNumber) : base(userGoal)
        {
            Title = $"Goal #{goalNumber}";
            GoalNumber = goalNumber;
            // Navigation is started without being awaited, so AlbevanCommand can be used instead
            // of an async command.
            ClickCommand = new AlbevanCommand(() =>
            {
                AnalyticsEx.TrackAction("View Goal Detail", "Profile");
                // The lambda reads UserGoal and GoalNumber when the row is tapped, not when it is
                // built, so it uses their values at that moment.
                Mvx.Resolve<IAlbevanNavigationService>().Navigate<GoalCalendarViewModel, GoalCalendarViewModel.Parameters>(new GoalCalendarViewModel.Parameters()
                {
                    UserGoalId = UserGoal.Id,
                    GoalNumber = GoalNumber
                });
            });
        }

        public int GoalNumber { get; private set; }

        public override XStyle TitleStyle
        {
            get
            {
                // Title and pressed colors are the same, so tapping the row does not recolor the
                // title.
                return new XStyle()
                {
                    Text = AppRes.ColorGuide.Green,
                    Text_Pressed = AppRes.ColorGuide.Green,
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
                    Text = AppRes.ColorGuide.Gray4,
                    Text_Pressed = AppRes.ColorGuide.Gray4,
                    Font = FontType.System_Regular,
                    Size = 17f,
                    LineHeight = 21f
                };
            }
        }
    }
}
