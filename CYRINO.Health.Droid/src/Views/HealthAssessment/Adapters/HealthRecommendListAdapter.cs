/*
 * Recycler adapter for the health assessment recommendations list. Each item gets a view type from
 * its view model class, and each view type is inflated with binding from a matching layout.
 * GetItemViewType tests classes in a fixed order and treats unmatched items as headers.
 * InflateViewForHolder falls back to the header layout for any view type without a case. Coach
 * result, contact coach and contact coach item rows all share view_result_coach_item.
 */
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Recommendations;
using CYRINO.Health.Core.Modules.Video.ViewModels.Overview;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

using Android.Views;

namespace CYRINO.Health.Droid.Views.HealthAssessment.Adapters
{
    public class HealthRecommendListAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Values double as RecyclerView view types, so each must stay distinct.
        /// </summary>
        private enum ExtendedItemType
        {
            ResultCoach = 0,
            Header = 1,
            ArticleItem = 2,
            ContactCoach = 3,
            ExerciseItem = 4,
            Video = 5,
            ProgramItem = 6,
            ContactCoachItem = 7
        }

        public HealthRecommendListAdapter(IMvxAndroidBindingContext context) : base(context)
        {
        }

        public override int GetItemViewType(int position)
        {
            var item = this.GetItem(position);
            // Checks run top to bottom and the first match wins. An item matching several checks,
            // for example through a shared base class, gets the earliest type.
            if (item is SummaryContactCoachItemViewModel)
                return (int)ExtendedItemType.ContactCoachItem;
            if (item is SummaryCoachItemViewModel)
                return (int)ExtendedItemType.ResultCoach;
            if (item is HeaderRecommendViewModel)
                return (int)ExtendedItemType.Header;
            if (item is ArticleRecommendViewModel)
                return (int)ExtendedItemType.ArticleItem;
            // Matches any view model derived from the workout item base class.
            if (item is WorkoutItemBaseViewModel)
                return (int)ExtendedItemType.ExerciseItem;
            if (item is VideoItemViewModel)
                return (int)ExtendedItemType.Video;
            if (item is ProgramRecommendViewModel)
                return (int)ExtendedItemType.ProgramItem;
            // Items of any other class are shown with the header layout.
            return (int)ExtendedItemType.Header;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // Default used when the view type has no case below.
            var layoutId = Resource.Layout.view_header_recommend_item;
            switch (viewType)
            {
                case (int)ExtendedItemType.ResultCoach:
                    layoutId = Resource.Layout.view_result_coach_item;
                    break;
                case (int)ExtendedItemType.Header:
                    layoutId = Resource.Layout.view_header_recommend_item;
                    break;
                case (int)ExtendedItemType.ArticleItem:
                    layoutId = Resource.Layout.view_summary_article_item;
                    break;
                case (int)ExtendedItemType.ContactCoachItem:
                    layoutId = Resource.Layout.view_result_coach_item;
                    break;
                case (int)ExtendedItemType.ExerciseItem:
                    layoutId = Resource.Layout.view_body_list_item;
                    break;
                case (int)ExtendedItemType.Video:
                    layoutId = Resource.Layout.view_video_overview_list_item;
                    break;
                case (int)ExtendedItemType.ProgramItem:
                    // Program recommendations reuse the article item layout.
                    layoutId = Resource.Layout.view_article_item;
                    break;
                case (int)ExtendedItemType.ContactCoach:
                    layoutId = Resource.Layout.view_result_coach_item;
                    break;
            }

            // attachToRoot is false because RecyclerView attaches the holder's view itself.
            return bindingContext.BindingInflate(layoutId, parent, false);
        }
    }
}
