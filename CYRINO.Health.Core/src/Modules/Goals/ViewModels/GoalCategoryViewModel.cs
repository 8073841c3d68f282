/*
 * First screen of the goal picker: it shows one card per goal set category, plus a card for
 * restarting a goal when the user has ended goals. Initialize asks the server for goal sets only
 * when the service reports no data loaded or expired data, and shows a blocking loader while it
 * waits. It then builds the cards from GoalService.GoalSets. Each category card opens goal
 * selection for its set. The history card hands the deduplicated past goals to the previous-goals
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Items;

namespace CYRINO.Health.Core.Modules.Goals.ViewModels
{
    public class GoalCategoryViewModel : BaseGoalSelectionCardsViewModel<AlbevanViewModelParameter>
    {
        public GoalCategoryViewModel(IGoalService goalService) : base(goalService) 
        {
			DisplayTitle = "Select Goal Category";
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            
            // Cached goal sets are reused unless missing or expired, so coming back to this screen
            // does not always call the server.
            if(!GoalService.IsDataLoaded || GoalService.IsDataExpired)
            {
                this.ShowBlockingLoaderWithMessage(true, "Loading goal categories. One sec!");
                ResponseWrapper<List<DBGoalSet>> goalSetResponse = await GoalService.LoadGoalSetsFromServerAsync().ConfigureAwait(false);
                // On failure the default response handling runs and the screen is asked to close.
                if(!goalSetResponse.Success) 
                {
                    await this.DefaultHandlingOnFailedResponse(goalSetResponse.Status);
                    await NavigationService.Close(this);
                }

				this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
            }

			FillCategories(GoalService.GoalSets);
        }

		private void FillCategories(List<DBGoalSet> goalSets)
		{
			// One card per goal set, in list order. Each lambda captures its own dbGoalSet, so a
			// tap opens that set's goals.
			var cardItems = new List<ICardItem>(from dbGoalSet in goalSets select new CardItemViewModel
            {
                Text = dbGoalSet.Category,
                ClickCommand = new AlbevanCommand(() => NavigationService.Navigate<GoalSelectionViewModel, GoalSelectionViewModel.Parameters>(new GoalSelectionViewModel.Parameters{ GoalSet = dbGoalSet }))
			});
            

            // Only ended goals (EndDate set) count as history. Grouping by Text keeps the first
            // goal of each text in the manager's order, and the remaining goals are then sorted
            // newest end first. Example: Walk ended day 3, Walk ended day 9 and Read ended day 5
            // keep Walk (day 3) and Read (day 5), ordered Read, Walk.
            var historyGoals =
                (from g in GoalService.GetCurrentUserGoalDataManager().UserGoalsData where g.EndDate != null
                    group g by g.Text
                    into goalGroup
                    select goalGroup.First() into g
                    orderby g.EndDate descending
                    select g).ToList();

            // The restart card goes after all category cards and is added only when at least one
            // ended goal exists.
            if (historyGoals.Any())
            {
                var cardItem = new CardWithIconItemViewModel()
                {
                    Title = "Like what you’ve done in the past?",
                    Text = "Restart a Previous Goal",
                    IconName = "task_icon_set_goal",
                    ClickCommand = new AlbevanCommand(() => NavigationService.Navigate<SelectFromPreviosGoalsViewModel, SelectFromPreviosGoalsViewModel.Parameters>(
                                                    new SelectFromPreviosGoalsViewModel.Parameters{ UserGoals = historyGoals }))
                };
                cardItems.Add(cardItem);
            }

            // A whole new list is assigned, so the setter raises its change notification once
            // rather than once per card.
            CardItems = cardItems;
        }
    }
}
