/*
 * Maps each profile list item view model to a view type number, and each view type number to a
 * RecyclerView item layout. The two methods must agree on the seven constants.
 */
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.HealthAssessment;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CYRINO.Health.Droid.Views.Profile
{
    public class ProfileItemTemplateSelector : MvxTemplateSelector<BaseListItemViewModel>
    {
        private const int HeaderItem = 0;
        private const int SectionItem = 1;
        private const int CompletedAssessmentItem = 2;
        private const int SectionCaption = 3;
        private const int GoalItem = 4;
        private const int SingleButton = 5;
        private const int GoalsSectionCaption = 6;

        /// <summary>
        /// An unknown view type gets 0, but SelectItemViewType only ever produces the seven
        /// constants handled here.
        /// </summary>
        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case HeaderItem:
                    return Resource.Layout.profile_list_item;
                case SectionItem:
                    return Resource.Layout.profile_info_section_list_item;
                case CompletedAssessmentItem:
                    return Resource.Layout.profile_completed_assessment_list_item;
                case GoalItem:
                    return Resource.Layout.profile_goal_list_item;
                case SingleButton:
                    return Resource.Layout.profile_single_button_list_item;
                case SectionCaption:
                    return Resource.Layout.profile_list_item_section_caption;
                case GoalsSectionCaption:
                    return Resource.Layout.profile_list_item_goals_caption;                
                default:
                    return 0;
            }
        }

        protected override int SelectItemViewType(BaseListItemViewModel forItemObject)
        {
            // Cases are tried from top to bottom and the first match wins, so a type deriving from
            // an earlier listed type takes the earlier layout. A GoalsSectionCaptionItemViewModel
            // reaches its case only if it matches none of the cases above it. Any other item,
            // including null and a plain BaseListItemViewModel, falls to the section caption
            // layout.
            switch (forItemObject)
            {
                case HeaderItemViewModel _:
                    return HeaderItem;
                case CompletedAssessmentItemViewModel _:
                    return CompletedAssessmentItem;
                case BaseGoalItemViewModel _:
                    return GoalItem;
                case SingleButtonItemViewModel _:
                    return SingleButton;
                case BaseListItemWithTitleViewModel _:
                    return SectionItem;
                case GoalsSectionCaptionItemViewModel _:
                    return GoalsSectionCaption;
               default:
                    return SectionCaption;
            }
        }
    }
}
