/*
 * Builds the rows of the More tab. MoreListViewModel creates its own RootNavigationViewModel,
 * titled "More", and fills Source with five MoreItemViewModel rows whose tap commands come from
 * that navigation model. The Messages row also takes its badge count from it. Initialize and
 * ScreenAppeared are passed on to the navigation model, so it starts and refreshes with this
 * screen. The rows are built once, in the constructor, so the Messages badge holds whatever
 * MessageCount was at that moment.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Main.ViewModels
{
    /// <summary>
    /// One row of the More list: a title, an icon name, an optional tap command and a badge count.
    /// None of the setters call RaisePropertyChanged, so a change after construction raises no
    /// notification.
    /// </summary>
    public class MoreItemViewModel : MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged
    {
        private string _imageName;

        /// <summary>
        /// With the defaults, tapCommand is null and badgeValue is zero. BuildSource passes zero
        /// for every row except Messages.
        /// </summary>
        public MoreItemViewModel(string title, string imageName, System.Windows.Input.ICommand tapCommand = null, int badgeValue = 0)
        {
            Title = title;
            ImageName = imageName;
            TapCommand = tapCommand;
            BadgeValue = badgeValue;
        }

        public string Title { get; set; }

        public int BadgeValue { get; set; }

        public ICommand TapCommand { get; set; }

        /// <summary>
        /// The style getters read AppRes on every access, so all rows share the same guide values.
        /// </summary>
        public XColor DividerColor
        {
            get { return AppRes.ColorGuide.Gray10; }
        }

        public XStyle MoreItemTextStyle
        {
            get { return AppRes.StyleGuide.MoreItemTextLabelStyle; }
        }

        public XStyle BackgroundStyle
        {
            get { return AppRes.StyleGuide.SingleLineLayoutItemStyle; }
        }

        public string ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                _imageName = value;
            }
        }
    }

    public class MoreListViewModel : AlbevanViewModel
    {
        private readonly RootNavigationViewModel _rootNavigationViewModel;

        /// <summary>
        /// Initialised here so that the constructor can add rows to Source before anything assigns
        /// it.
        /// </summary>
        private ObservableCollection<MoreItemViewModel> _source = new ObservableCollection<MoreItemViewModel>();
        public ObservableCollection<MoreItemViewModel> Source
        {
            get { return _source; }
            set
            {
                _source = value;
                // Assigning null stores an empty collection instead, so Source.Add never meets a
                // null. The change event is raised after the swap, so listeners see the
                // replacement.
                if (_source == null)
                {
                    _source = new ObservableCollection<MoreItemViewModel>();
                }

                RaisePropertyChanged(() => Source);
            }
        }

        public MoreListViewModel(
            IWebOpener webOpener,
            MvvmCross.Plugins.Messenger.IMvxMessenger messenger,
            ILocalMessageService localMessageService,
            ILoginDataManager loginDataManager
        )
        {
            // The two file stores come from the Mvx service locator and not from constructor
            // injection. This nested navigation model supplies every command and the badge count
            // used by the rows.
            _rootNavigationViewModel = new RootNavigationViewModel(webOpener, messenger, localMessageService, loginDataManager, Mvx.Resolve<IMvxFileStore>(), Mvx.Resolve<IMvxFileStoreAsync>())
            {
                AnalyticsTitle="More",
                DisplayTitle="More"
            };

            // This must follow the assignment above, because BuildSource reads
            // _rootNavigationViewModel's commands and MessageCount.
            foreach (var item in BuildSource())
                Source.Add(item);
        }

        public override Task Initialize()
        {
            // Starts the nested navigation model before the base initialisation runs.
            _rootNavigationViewModel.Start();
            return base.Initialize();
        }

        private MoreItemViewModel[] BuildSource()
        {
            // Array order is display order. Only the Messages row gets a non-zero badge:
            // MessageCount, read when the array is built.
            return new MoreItemViewModel[]
            {
                new MoreItemViewModel(AppRes.Strings.NavMenuMessagesButtonTitle, "icon_messages", _rootNavigationViewModel.ViewMessagesCommand, _rootNavigationViewModel.MessageCount),
                new MoreItemViewModel(AppRes.Strings.NavMenuEarnHealthyDollarsTitle, "icon_earn_health_dollar", _rootNavigationViewModel.OpenMemberAdvantageCommand, 0),
                new MoreItemViewModel(AppRes.Strings.NavMenuStoreButtonTitle, "icon_store", _rootNavigationViewModel.HealthStoreTileCommand, 0),
                new MoreItemViewModel(AppRes.Strings.NavMenuFeedbackButtonTitle, "icon_feedback", _rootNavigationViewModel.ViewFeedbackCommand, 0),
                new MoreItemViewModel(AppRes.Strings.NavMenuAccountSettingsButtonTitle, "icon_settings", _rootNavigationViewModel.ViewSettingsCommand, 0),
            };
        }

        public override void ScreenAppeared()
        {
            // The base handling runs first, then the nested navigation model gets the same
            // notification.
            base.ScreenAppeared();
            _rootNavigationViewModel.ScreenAppeared();
        }
    }
}
