/*
 * Defines the main screen's bottom bar buttons. Each entry ties a button view id to a tab type and
 * the view model the tab opens. The four entries cover Home, Training, Programs and Articles, in
 * that order.
 */
using System;
using System.Collections.ObjectModel;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Modules.Main.Articles;
using CYRINO.Health.Droid.CustomUI.Controls.BottomBar;

namespace CYRINO.Health.Droid.Views.RootNavigation
{
    [Serializable]
    public class HealthButtonsInfo : ButtonsInfo
    {
        /// <summary>
        /// Getter-only, so the collection is set once in the constructor and never replaced, though
        /// its entries can still be changed.
        /// </summary>
        public override Collection<BottomButtonInfo> Buttons { get; }

        public HealthButtonsInfo()
        {
            // Each entry's view id must exist in the bottom bar layout, and its tab type and view
            // model must belong to the same tab.
            this.Buttons = new Collection<BottomButtonInfo>
            {
                new BottomButtonInfo(Resource.Id.bottom_btn_01, TabBarType.Home,       typeof(HomeViewModel)),
                new BottomButtonInfo(Resource.Id.bottom_btn_02, TabBarType.Training,   typeof(TrainingCategoriesViewModel)),
                new BottomButtonInfo(Resource.Id.bottom_btn_03, TabBarType.Programs,   typeof(ProgramsListViewModel)),
                new BottomButtonInfo(Resource.Id.bottom_btn_04, TabBarType.Articles,   typeof(ArticlesViewModel))
            };
        }
    }
}
