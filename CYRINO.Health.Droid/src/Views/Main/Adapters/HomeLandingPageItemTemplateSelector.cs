/*
 * Maps home landing items to view types, and view types to layouts, for the MvvmCross
 * template-based recycler. Coaching and reschedule items share the coach info layout here, and
 * unknown items or types yield -1.
 */
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CYRINO.Health.Droid.Views.Main.Adapters
{
    public class HomeLandingPageItemTemplateSelector : MvxTemplateSelector<IHomeLandingPageItem>
    {
        private const int CarouselItem = 0;
        private const int CoachingItem = 1;
        private const int MealPlansItem = 2;

        /// <summary>
        /// Inverse of SelectItemViewType, so the three constants must stay matched between the two
        /// methods.
        /// </summary>
        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case CarouselItem:
                    return Resource.Layout.item_home_carousel;
                case CoachingItem:
                    return Resource.Layout.item_home_coach_info;
                case MealPlansItem:
                    return Resource.Layout.item_home_meal_plan;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Unlike HomeLandingRecyclerAdapter, which gives reschedule items their own type and
        /// layout, this selector folds them into CoachingItem.
        /// </summary>
        protected override int SelectItemViewType(IHomeLandingPageItem forItemObject)
        {
            switch (forItemObject)
            {
                case ProgramCarouselItemViewModel carouselItem:
                    return CarouselItem;
                case HealthCoachingItemViewModel cochingItem:
                case HealthRescheduleItemViewModel _:
                    return CoachingItem;
                case MealPlansHomeLandingItemViewModel mealPlansHomeLandingItemViewModel:
                    return MealPlansItem;
                default:
                    return -1;
            }
        }
    }
}
