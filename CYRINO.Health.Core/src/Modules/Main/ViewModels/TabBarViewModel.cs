/*
 * Tab bar model: it holds the shared services, builds one view model for each of the five tabs and
 * one TabBarItemViewModel for each tab's button. Tabs pairs each view model with its button model.
 * Initialize must run the steps in order: view models, then bar items, then the dictionary,
 * because GenerateTabs reads the fields the first two fill. GetTabViewModel maps a TabBarType to
 * the same instances used as Tabs keys, so Tabs[GetTabViewModel(type)] finds that tab's button
 * model.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList;
using CYRINO.Health.Core.Modules.Main.Articles;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Interfaces;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Modules.Goals.Services;

namespace CYRINO.Health.Core.Modules.Main.ViewModels
{
    [Preserve(AllMembers = true)]
    public class TabBarViewModel : AlbevanViewModel
    {
        /// <summary>
        /// The injected services are only stored here and then passed to the child view models in
        /// InitViewModels.
        /// </summary>
        private readonly IMembershipService _membershipService;
        private readonly ILocalMessageService _localMessageService;
        private readonly IProgramsManager _programsManager;
        private readonly IWorkoutDataManager _workoutDataManager;
        private readonly ISettingsService _settingsService;
        private readonly IWebOpener _webOpener;
        private readonly IToastHelper _toastHelper;
        private readonly IMvxMessenger _messenger;
        private readonly ILoginDataManager _loginDataManager;
        private readonly IGoalService _goalService;
        private readonly ICoachSchedulerDataManager _coachSchedulerDataManager;

        /// <summary>
        /// The below ViewModels are used to initalize each TabBarItems Page Instance
        /// </summary>
        private HomeViewModel _homeModel;
        private TrainingCategoriesViewModel _workoutsModel;
        private ProgramsListViewModel _programsModel;
        private ArticlesViewModel _articlesModel;
        private MoreListViewModel _moreModel;

        /// <summary>
        /// The below TabBarItemViewModels are used to populate TabBarItems
        /// </summary>
        private TabBarItemViewModel _homeTabBarItemViewModel;
        private TabBarItemViewModel _workoutsTabBarItemViewModel;
        private TabBarItemViewModel _programsTabBarItemViewModel;
        private TabBarItemViewModel _articlesTabBarItemViewModel;
        private TabBarItemViewModel _moreTabBarItemViewModel;

        /// <summary>
        /// Dictionary holding ViewModels as key and TabBarItemViewModels as value to populate item source
        /// </summary>
        public Dictionary<IBaseViewModel, TabBarItemViewModel> Tabs { get; set; }

        /// <summary>
        /// Each dependency is stored unchanged; no child view model exists until Initialize runs.
        /// </summary>
        public TabBarViewModel(IMembershipService membershipService,
            ILocalMessageService localMessageService,
            IProgramsManager programsManager,
            IWorkoutDataManager workoutDataManager,
            ISettingsService settingsService,
            IWebOpener webOpener,
            IToastHelper toastHelper,
            ILoginDataManager loginDataManager,
            IMvxMessenger messenger,
            IGoalService goalService,
            ICoachSchedulerDataManager coachSchedulerDataManager
        )
        {
            _membershipService = membershipService;
            _localMessageService = localMessageService;
            _programsManager = programsManager;
            _workoutDataManager = workoutDataManager;
            _settingsService = settingsService;
            _webOpener = webOpener;
            _toastHelper = toastHelper;
            _loginDataManager = loginDataManager;
            _messenger = messenger;
            _goalService = goalService;
            _coachSchedulerDataManager = coachSchedulerDataManager;
        }

        /// <summary>
        /// Before Initialize, every case returns null. A TabBarType value with no case here throws.
        /// </summary>
        public IBaseViewModel GetTabViewModel(TabBarType type)
        {
            switch (type)
            {
                case TabBarType.Home:
                    return _homeModel;
                case TabBarType.Training:
                    return _workoutsModel;
                case TabBarType.Programs:
                    return _programsModel;
                case TabBarType.Articles:
                    return _articlesModel;
                case TabBarType.More:
                    return _moreModel;
                default:
                    throw new Exception($"{type.ToString()} not implimented in current TabBarViewModel");
            }
        }

        public override System.Threading.Tasks.Task Initialize()
        {
            // Order matters: GenerateTabs uses the view models as dictionary keys. Run before
            // InitViewModels, it would meet null keys, and Dictionary throws ArgumentNullException
            // for a null key.
            InitViewModels();
            InitTabBarItems();
            Tabs = GenerateTabs();
            return base.Initialize();
        }

        private void InitViewModels()
        {
            // The child view models are created with new, not through navigation, so only these
            // arguments wire them. MoreListViewModel builds its own RootNavigationViewModel from
            // the services passed here.
            _homeModel = new HomeViewModel(_membershipService, _programsManager, _webOpener, _localMessageService, _loginDataManager, _goalService, _coachSchedulerDataManager);
            _workoutsModel = new TrainingCategoriesViewModel(_workoutDataManager);
            _programsModel = new ProgramsListViewModel(_programsManager);
            _articlesModel = new ArticlesViewModel(_webOpener);
            _moreModel = new MoreListViewModel(_webOpener, _messenger, _localMessageService, _loginDataManager);
        }

        /// <summary>
        /// Each item gets a title, two image names, a text such as "Nav to Home", and the
        /// TabBarType that GetTabViewModel also switches on.
        /// </summary>
        private void InitTabBarItems()
        {
            _homeTabBarItemViewModel = new TabBarItemViewModel(AppRes.Strings.TabBarHomeButtonTitle, "icon_tabbar_home", "Nav to Home", TabBarType.Home, "icon_tabbar_home_filled");
            _workoutsTabBarItemViewModel = new TabBarItemViewModel(AppRes.Strings.TabBarWorkoutsButtonTitle, "icon_tabbar_training", "Nav to Training", TabBarType.Training, "icon_tabbar_training_filled");
            _programsTabBarItemViewModel = new TabBarItemViewModel(AppRes.Strings.ProgramsButtonTitle, "icon_tabbar_program", "Nav to Programs", TabBarType.Programs, "icon_tabbar_program_filled");
            _articlesTabBarItemViewModel = new TabBarItemViewModel(AppRes.Strings.HomeArticlesButtonTitle, "icon_tabbar_articles", "Nav to Articles", TabBarType.Articles, "icon_tabbar_articles_filled");
            _moreTabBarItemViewModel = new TabBarItemViewModel(AppRes.Strings.TabBarMoreButtonTitle, "icon_tabbar_more", "Nav to More Menu", TabBarType.More, "icon_tabbar_more_filled");
        }


        /// <summary>
        /// A collection initializer calls Add for each pair, so a repeated key would throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<IBaseViewModel, TabBarItemViewModel> GenerateTabs()
        {
            return new Dictionary<IBaseViewModel, TabBarItemViewModel>
            {
                {_homeModel, _homeTabBarItemViewModel},
                {_workoutsModel, _workoutsTabBarItemViewModel},
                {_programsModel, _programsTabBarItemViewModel},
                {_articlesModel, _articlesTabBarItemViewModel},
                {_moreModel, _moreTabBarItemViewModel}
            };
        }
    }
}
