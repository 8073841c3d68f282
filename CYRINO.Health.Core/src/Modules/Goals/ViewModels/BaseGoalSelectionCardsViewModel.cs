/*
 * Base for screens that show tappable cards: subclasses fill CardItems, and the bound list calls
 * ItemClickCommand with the tapped card, which passes the call on to that card's own ClickCommand.
 * The goal service is stored once for subclasses to query.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Items;

namespace CYRINO.Health.Core.Modules.Goals.ViewModels
{
	public abstract class BaseGoalSelectionCardsViewModel<T> : AlbevanViewModel<T> where T : AlbevanViewModelParameter
	{
		protected readonly IGoalService GoalService;

		private List<ICardItem> _cardItems = new List<ICardItem>();

		public List<ICardItem> CardItems
		{
			get { return _cardItems; }
			protected set { SetProperty(ref _cardItems, value); }
		}

		AlbevanCommand<ICardItem> _itemClickCommand;

        public AlbevanCommand<ICardItem> ItemClickCommand
        {
            get
            {
                // Created on first read and reused after that. A card with no ClickCommand, or
                // whose CanExecute(null) returns false, is ignored.
                return _itemClickCommand = _itemClickCommand ?? 
					new AlbevanCommand<ICardItem>(item => {
						if (item.ClickCommand?.CanExecute(null) ?? false) {
							item.ClickCommand.Execute(null);
						}
					});
            }
        }
		protected BaseGoalSelectionCardsViewModel(IGoalService goalService) 
		{
			GoalService = goalService;
		}
    }
}
