/*
 * Second step of the goal picker: it shows the goals of one goal set as cards, followed by a fixed
 * card for writing a custom goal. Picking a goal creates a user goal from the set and that goal,
 * then opens the confirmation screen. On success, the category screen is replaced with the
 * profile. The custom card passes the same set on to the create-goal screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Items;

namespace CYRINO.Health.Core.Modules.Goals.ViewModels
{
    public class GoalSelectionViewModel : BaseGoalSelectionCardsViewModel<GoalSelectionViewModel.Parameters>
    {
		public class Parameters : AlbevanViewModelParameter
        {
            public DBGoalSet GoalSet { get; set; }
        }


        public GoalSelectionViewModel(IGoalService goalService) : base(goalService) { }

        public override async Task Initialize()
        {
			// Parameter.GoalSet must be set before Initialize runs; a null set throws here.
			DisplayTitle = $"Select {Parameter.GoalSet.Category} Goal";
            var goalSet = Parameter.GoalSet;
            // When UserGoals is null, only the custom-goal card is shown. The collection
            // initializer adds that card after the goal cards, so it always comes last.
            CardItems = new List<ICardItem>(goalSet.UserGoals?.Select(dbGoal => new CardItemViewModel
            {
                Text = dbGoal.Text,
                ClickCommand = new AlbevanAsyncCommand(async () => await SelectGoal(dbGoal))
            }) ?? Enumerable.Empty<ICardItem>())
            {
                new CardWithIconItemViewModel()
                {
                    Title = "Not seeing one you like?",
                    Text = "Create Your Own Goal",
                    IconName = "task_icon_write_in",
                    ClickCommand = new AlbevanCommand(() => NavigationService.Navigate<CreateGoalViewModel, CreateGoalViewModel.Parameters>(new CreateGoalViewModel.Parameters{GoalSet = goalSet}))
                }

            };

            // The cards are assigned before the base setup runs.
            await base.Initialize();
        }

        private async Task SelectGoal(DBGoal userGoal)
        {
            // The goal is created before the confirmation opens, so it stays set whatever result
            // comes back.
            GoalService.GetCurrentUserGoalDataManager().CreateUserGoal(Parameter.GoalSet, userGoal);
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
