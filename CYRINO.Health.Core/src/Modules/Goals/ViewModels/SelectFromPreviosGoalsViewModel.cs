/*
 * Lets the user restart one of their earlier goals from a list the caller supplies, with one card
 * per goal in the given order. Picking a card creates a new user goal from that earlier goal and
 * shows the confirmation screen. On success, the category screen is replaced with the profile.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Items;

namespace CYRINO.Health.Core.Modules.Goals.ViewModels
{
    public class SelectFromPreviosGoalsViewModel : BaseGoalSelectionCardsViewModel<SelectFromPreviosGoalsViewModel.Parameters>
    {
		public class Parameters : AlbevanViewModelParameter
        {
            public List<IUserGoalModel> UserGoals { get; set; }
        }


        public SelectFromPreviosGoalsViewModel(IGoalService goalService) : base(goalService) { }

        public override async Task Initialize()
        {
			DisplayTitle = "Select Previous Goal";
            // Parameter.UserGoals must not be null. The category screen passes its deduplicated
            // history list and opens this screen only when that list is not empty.
            CardItems = new List<ICardItem>(from dbGoal in Parameter.UserGoals select new CardItemViewModel
            {
                Text = dbGoal.Text,
                ClickCommand = new AlbevanAsyncCommand(async () => await SelectGoal(dbGoal))
            });

            await base.Initialize();
        }

        private async Task SelectGoal(IUserGoalModel userGoal)
        {
            // No goal set is passed here, unlike goal selection; the new goal is built from the
            // earlier goal alone.
            GoalService.GetCurrentUserGoalDataManager().CreateUserGoal(userGoal);
            var result = await NavigationService.Navigate<GoalSetConfirmationViewModel, InfoInterrupterParams, BooleanInterrupterResult>(
                new InfoInterrupterParams {
                    Title = "Your goal is set!",
                    Body = userGoal.Text,
                    ButtonText = "View Your Profile"
                });

            if (result.Success)
            {
                await NavigationService.Replace<GoalCategoryViewModel, ProfileViewModel>();
            }
        }
    }
}
