/*
 * Chooses a row layout for each card in an MvvmCross recycler list. SelectItemViewType turns the
 * item into an integer backed by the private enum, and GetItemLayoutId turns that integer back
 * into a layout resource.
 */
using CYRINO.Health.Core.ViewModels.Items;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CYRINO.Health.Droid.Views.Goal
{
    public class CardTemplateSelector : MvxTemplateSelector<ICardItem>
    {
        private enum ViewType
        {
            SimpleCard,
            CardWithIcon
        }

        public override int GetItemLayoutId(int fromViewType)
        {
            switch ((ViewType)fromViewType)
            {
                case ViewType.SimpleCard:
                // SimpleCard (0) and any integer outside the enum both get the previous-goals card
                // layout.
                default:
                    return Resource.Layout.goals_previous_card_item;
                case ViewType.CardWithIcon:
                    return Resource.Layout.goal_list_card_item;
            }
        }

        protected override int SelectItemViewType(ICardItem forItemObject)
        {
            var viewType = ViewType.SimpleCard;

            // Only items implementing ICardWithIconItem become CardWithIcon (1), and all other
            // cards stay SimpleCard.
            if (forItemObject is ICardWithIconItem cardWithIconItem)
            {
                viewType = ViewType.CardWithIcon;
            }

            return (int)viewType;
        }
    }
}
