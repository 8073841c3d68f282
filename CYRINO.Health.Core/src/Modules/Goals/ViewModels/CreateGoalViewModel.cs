/*
 * Screen for writing a custom goal inside a goal set supplied by the caller. Initialize sets the
 * 60-character limit and the screen texts, then runs the base setup. The save command is enabled
 * only while IsSaveButtonActive holds. Saving stores the goal text through the user goal data
 * manager and opens a confirmation screen. If that screen reports success, the goal category
 * screen is replaced with the profile.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Goals.ViewModels
{
    public class CreateGoalViewModel : BaseCreateGoalViewModel<CreateGoalViewModel.Parameters>
    {
        public class Parameters : AlbevanViewModelParameter
        {
            public DBGoalSet GoalSet { get; set; }
        }

		private ICommand _saveCommand;
        /// <summary>
        /// Built once on first access. The canExecute lambda is evaluated at each query, so the
        /// button follows the current value of IsSaveButtonActive.
        /// </summary>
        public override ICommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new AlbevanAsyncCommand(
                                SaveGoal,
                                canExecute: () => IsSaveButtonActive
                         ));

        protected readonly IUserGoalDataManager UserGoalDataManager;

        public CreateGoalViewModel(IGoalService goalService)
        {
            // The data manager is fetched once here and kept for every save made on this screen.
            UserGoalDataManager = goalService.GetCurrentUserGoalDataManager();
        }

        public override Task Initialize()
        {
            // These are set on every Initialize, so entering the screen again resets the counter
            // to zero.
            MaxCharCount = 60;
            CharCounter = 0;

            DisplayTitle = AnalyticsTitle = "Create Goal";
			CreateDescriptionText = "SMART goals help you get to a successful outcome. Aka, goals that are Specific, Measurable, Attainable, Relevant and Time Sensitive. You should be able to say, “Yes, I did this!” or “Nope, didn’t happen.”";
            PlaceHolderText = "What is your goal?";

            return base.Initialize();
        }

        private async Task SaveGoal()
        {
            var goalSet = Parameter.GoalSet;
            // Without a goal set there is nothing to attach the goal to, so saving does nothing
            // and no confirmation appears.
            if (goalSet == null)
                return;

            // The goal is stored before navigating, so it exists whatever the confirmation screen
            // returns.
            UserGoalDataManager.CreateCustomUserGoal(goalSet, GoalText);

            var result = await NavigationService.Navigate<GoalSetConfirmationViewModel, InfoInterrupterParams, BooleanInterrupterResult>(
                new InfoInterrupterParams {
                    Title = "Your goal is set!",
                    Body = $"\"{GoalText}\"",
                    ButtonText = "View Your Profile"
                });

            // Only a successful result moves on to the profile; otherwise no further navigation
            // happens here.
            if (result.Success) {
                await NavigationService.Replace<GoalCategoryViewModel, ProfileViewModel>();
            }
        }
    }
}
