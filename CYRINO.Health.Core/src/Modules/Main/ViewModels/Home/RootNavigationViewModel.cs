/*
 * Root navigation view model behind the slide-out drawer and the bottom tab bar. The constructor
 * subscribes to notification-count and member-updated messages. Initialize builds the drawer items
 * and loads the unread count, and each appearance refreshes the profile photo and starts an update
 * request without awaiting it. The unread count flows from messages or the local store into
 * MessageCount, which mirrors it onto the drawer's message item. Drawer taps go through
 * DrawerNavigateCommand, which waits for the drawer to close and then runs the item's own command;
 * tab taps reset the root to the chosen section.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.GoalService.Dto;
using CYRINO.Health.Core.Commands.BlockingOtherExecutions;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Login;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Modules.Login.MvxMessages;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.ViewModels.NotificationCenter;
using CYRINO.Health.Core.Modules.Main.Articles;
using CYRINO.Health.Core.Modules.Main.Models;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile;
using CYRINO.Health.Core.Modules.Main.ViewModels.SlideMenu;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using CYRINO.Health.Core.Helpers;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home
{
    public class RootNavigationViewModel : AlbevanViewModel, IRootNavigationViewModel
    {
        #region constants
        /// <summary>
        /// Delay in milliseconds that DrawerNavigateCommand waits before running an item's command.
        /// For example, a tap waits 300 ms so the drawer can finish closing before navigation
        /// starts.
        /// </summary>
        private const int ArtificialDelayTillNavigationDrawerWillBeClosed = 300;
        #endregion

        #region fields
        private readonly IWebOpener _webOpener;
        private readonly IMvxMessenger _messenger;
        private readonly ILocalMessageService _localMessageService;
        private readonly ILoginDataManager _loginDataManager;
        private readonly ProfileEditPhotoModel _profileModel;

        protected CancellationTokenSource ProgramTileCancellation;

        protected CancellationTokenSource CoachSchedulerCts;

        /// <summary>
        /// Kept in a field because an MvvmCross messenger subscription lasts only as long as its
        /// token is referenced.
        /// </summary>
        private MvxSubscriptionToken _messageToken;

        private MvxSubscriptionToken _memberUpdatedSubscription;
        #endregion

        public RootNavigationViewModel(
            IWebOpener webOpener,
            IMvxMessenger messenger,
            ILocalMessageService localMessageService,
            ILoginDataManager loginDataManager,
            IMvxFileStore fileStore,
			IMvxFileStoreAsync fileStoreAsync)
        {
            _webOpener = webOpener;
            _messenger = messenger;

            _localMessageService = localMessageService;
            _loginDataManager = loginDataManager;

            // Subscribing here means a notification can arrive before Initialize has built Items.
            // MessageCount's setter tolerates a null Items for that case.
            _messageToken =
                _messenger
                .Subscribe<LocalNotificationMessage>(MessagesReceived);

            _memberUpdatedSubscription =
              _messenger
              .Subscribe<MemberUpdatedMessage>(OnMemberUpdatedMessage);

            // MembershipService is read from the base class during construction, so it must
            // already be available when the constructor runs.
            _profileModel = new ProfileEditPhotoModel(fileStore, fileStoreAsync, MembershipService);
        }

        /// <summary>
        /// Event which is executed if some message have arrived to the device
        /// </summary>
        /// <param name="localNotificationMessage">notification which was received by the device</param>
        private void MessagesReceived(LocalNotificationMessage localNotificationMessage)
        {
            //Update UI value for Notification button
            MessageCount = localNotificationMessage.Count;
        }

        private void OnMemberUpdatedMessage(MemberUpdatedMessage obj)
        {
            // Any member update that leaves the current member inactive logs the user out. Updates
            // for active members are ignored.
            if (!MembershipService.CurrentMember.IsActive)
            {
                _loginDataManager.LogOut();
            }
        }

        public void Unsubscribe()
        {
            // Releases only the member-updated subscription. A second call does nothing because
            // the token is nulled after the first.
            if (_memberUpdatedSubscription != null)
            {
                _messenger.Unsubscribe<MemberUpdatedMessage>(_memberUpdatedSubscription);
                _memberUpdatedSubscription = null;
            }
        }

        #region to binder
        private ObservableCollection<BaseNavigationItemViewModel> _items;
        public ObservableCollection<BaseNavigationItemViewModel> Items
        {
            get
            {
                return _items;
            }

            set
            {
                SetProperty(ref _items, value);
            }
        }
        #endregion

        public override System.Threading.Tasks.Task Initialize()
        {
            // The menu is built before the unread count is set. That way MessageCount's setter
            // finds the message item and copies the count into it; in the reverse order, the
            // drawer badge would keep its default until the next set.
            GenerateMenu();


            //Get unread notifications from local db
            MessageCount = _localMessageService.GetUnreadCount();


            return base.Initialize();
        }

        public override void ScreenAppeared()
        {
            base.ScreenAppeared();

            UpdateProfilePhotoFromDisk();
            // The update request is started and not awaited, so the screen does not wait on it.
            TaskHelper.RunNotAwaited(Mvx.Resolve<IUpdateService>().Request());
        }

        /// <summary>
        /// Sets the profile photo.
        /// </summary>
        public void UpdateProfilePhotoFromDisk()
        {
            // If this runs while Items is still null, FirstOrDefault throws ArgumentNullException,
            // which the first handler tracks instead of letting it escape. Both handlers report
            // the same way.
            try
            {
                //get navigation item for user
                //It is supposed that navigation item will be created at the first place always
                var navigationItemForUser =
                    Items
                    .FirstOrDefault(item => item is NavigationMemberViewModel)
                    as NavigationMemberViewModel;

                // Only the member header item receives the photo path. If the drawer has no such
                // item, nothing changes.
                if (navigationItemForUser != null)
                {
                    //set path to item
                    var profileImagePath = _profileModel.GetProfilePhotoPath();
                    navigationItemForUser.ImagePath = profileImagePath;
                }
            }
            catch (ArgumentNullException ex)
            {
                ex.TrackException(true, ex.TraceMessage("none"));
            }
            catch (Exception ex)
            {
                ex.TrackException(true, ex.TraceMessage("none"));
            }
        }

        #region commands

        /// <summary>
        /// List order sets drawer order: the member header first, then the profile link, messages
        /// and the linked items. The member header and the profile link share the same
        /// ViewProfileCommand instance.
        /// </summary>
        private void GenerateMenu()
        {
            //we will generate menu item basing on existing feature in app 
            var menuElements = new List<BaseNavigationItemViewModel>
            {
                new NavigationMemberViewModel(MembershipService.CurrentMember.MemberFirstName, ViewProfileCommand),
                new NaviagationItemProfileLinkViewModel("Profile", ViewProfileCommand),
                new NavigationItemMessageViewModel("Messages", ViewMessagesCommand, "drawermenu_icon_messages", false, false, true, "actionbar_circle"),
                new NavigationItemViewModel("Earn Healthy Dollars", OpenMemberAdvantageCommand, "drawermenu_icon_dollars", isSmaller: true, displayLine: true),
                new NavigationItemViewModel("Shop Healthy", HealthStoreTileCommand, "drawermenu_icon_store", isSmaller: true),
                new NavigationItemViewModel("Feedback", ViewFeedbackCommand, "drawermenu_icon_feedback", isSmaller: true, displayLine: true),
                new NavigationItemViewModel("Settings", ViewSettingsCommand, "drawermenu_icon_settings", isSmaller: true),
            };

            // Assigning a whole new collection goes through SetProperty, so views are told that
            // Items changed and rebind to the new list.
            Items = new MvxObservableCollection<BaseNavigationItemViewModel>(menuElements);

        }

        /// <summary>
        /// The messages
        /// </summary>
        private ICommand _viewMessagesCommand;

        /// <summary>
        /// View the messages
        /// </summary>
        public ICommand ViewMessagesCommand =>
            _viewMessagesCommand ?? (_viewMessagesCommand = new SingleExecutionCommand(() =>
            {
                // go to messages
                NavigationService.Navigate<NotificationCenterViewModel>();

                //to prevent messages navigation if user is already on the message screen
                AccountSettings.IsHandleNotifications = true;

                // NotificationsCount has no change notice of its own, so it is announced here to
                // make bindings reread AccountSettings.
                this.RaisePropertyChanged(() => NotificationsCount);
            }));

        /// <summary>
        /// Open the member advantage
        /// </summary>
        public ICommand OpenMemberAdvantageCommand => new SingleExecutionCommand(() =>
        {
            //track navigation
            Health.Core.Extensions.AnalyticsEx.TrackAction("Go to App: Member Advantage", AnalyticsTitle);

            //open page 
            _webOpener.OpenWebPage(WebAppResolverType.MemberAdvantage);
        });

        /// <summary>
        /// Built anew on each read, unlike the cached commands, so two reads give two separate
        /// command instances. It logs two tracking actions before opening the store page.
        /// </summary>
        public ICommand HealthStoreTileCommand => new SingleExecutionCommand(() =>
        {
            //track navigation
            Health.Core.Extensions.AnalyticsEx.TrackAction("Go to App: Health Store", "Home");
            Health.Core.Extensions.AnalyticsEx.TrackAction("Go to Web: Health Store", AnalyticsTitle);

            //open page 
            _webOpener.OpenWebPage(WebAppResolverType.HealthStore);
        });

        private ICommand _viewFeedbackCommand;
        public ICommand ViewFeedbackCommand => 
            _viewFeedbackCommand ?? (_viewFeedbackCommand = 
            new SingleExecutionCommand(() =>
            {
                //track navigation
                Health.Core.Extensions.AnalyticsEx.TrackAction("Go to App: Member Advantage", AnalyticsTitle);

                // open page
                _webOpener.OpenWebPage(WebAppResolverType.Feedback);
            }));

        private ICommand _viewProfileCommand;
        /// <summary>
        /// CanExecuteCommand() is called once, when the command is first created, and its result is
        /// passed into that single cached instance.
        /// </summary>
        public ICommand ViewProfileCommand =>
            _viewProfileCommand ?? (_viewProfileCommand =
            new SingleExecutionCommand(() =>
            {
                NavigationService.Navigate<ProfileViewModel>();
            }, this.CanExecuteCommand()));

        private ICommand _viewSettingsCommand;
        public ICommand ViewSettingsCommand => 
            _viewSettingsCommand ?? (_viewSettingsCommand = 
            new SingleExecutionCommand(() =>
            {
                Analytics.TrackView("App Settings");

                NavigationService.Navigate<SettingsViewModel>();
            }));


        public ICommand DrawerNavigateCommand
        {
            get
            {
                return _drawerNavigateCommand ?? (_drawerNavigateCommand = new AlbevanAsyncCommand<BaseNavigationItemViewModel>(async (itemModel) =>
                {
                    // Runs the fixed delay first, then runs the tapped item's command inside
                    // ExecuteWithUpdatingSsoIfNeedAsync.
                    await Task.Delay(ArtificialDelayTillNavigationDrawerWillBeClosed);

                    await this.ExecuteWithUpdatingSsoIfNeedAsync(() =>
                    {
                        // Only NavigationItemViewModel and NavigationMemberViewModel items are
                        // dispatched, each with a null parameter. An item of any other type
                        // matches no case, and the tap does nothing after the delay.
                        switch (itemModel)
                        {
                            case NavigationItemViewModel model:
                                model.Command.Execute(null);
                                break;
                            case NavigationMemberViewModel model:
                                model.Command.Execute(null);
                                break;
                        }
                    });
                }));
            }
        }

        #region UpdateProfileMethods
        private ICommand _drawerNavigateCommand;

        #endregion

        private ICommand _bottomNavigateCommand;

        /// <summary>
        /// Bottoms the navigate command.
        /// </summary>
        public ICommand BottomNavigateCommand =>
            _bottomNavigateCommand ?? (_bottomNavigateCommand =
            new AlbevanCommand<TabBarType>(tabBarType =>
            {
                // Each tab logs analytics and then calls ResetRoot with its section's view model.
                // Home and Training are logged as views, Programs and Articles as actions. A
                // TabBarType value with no case does nothing.
                switch (tabBarType)
                {

                    case TabBarType.Home:

                        Analytics.TrackView("Home: B2B");

                        NavigationService.ResetRoot<HomeViewModel>();

                        break;

                    case TabBarType.Training:
                        //Track
                        Analytics.TrackView("Nav to Training");

                        NavigationService.ResetRoot<TrainingCategoriesViewModel>();


                        break;

                    case TabBarType.Programs:
                        //track
                        Health.Core.Extensions.AnalyticsEx.TrackAction("Nav to Programs", AnalyticsTitle);

                        NavigationService.ResetRoot<ProgramsListViewModel>();
                        break;

                    case TabBarType.Articles:
                        //track
                        Health.Core.Extensions.AnalyticsEx.TrackAction("Nav to Articles", AnalyticsTitle);

                        NavigationService.ResetRoot<ArticlesViewModel>();
                        break;
                }
            }
        )
        );

        #endregion

        #region binded properties

        private int _messageCount;

        /// <summary>
        /// Gets the messages count.
        /// </summary>
        public int MessageCount
        {
            get
            {
                return _messageCount;
            }
            set
            {
                // The field is set without an equality check, so every assignment raises both
                // notices, even when the same count is assigned again.
                _messageCount = value;

                RaisePropertyChanged(() => MessageCount);
                RaisePropertyChanged(() => MessagesExists);

                //Update count of messages in menu element
                var navigationMessagesBtn = Items?.OfType<NavigationItemMessageViewModel>().FirstOrDefault();
                if (navigationMessagesBtn != null)
                {
                    navigationMessagesBtn.MessageCount = _messageCount;
                }
            }
        }

        /// <summary>
        /// Returns <c>true</c> if at least one message exists
        /// </summary>
        public bool MessagesExists
        {
            get
            {
                // For example, 0 gives false and 1 gives true; a negative count also gives false.
                return MessageCount > 0;
            }
        }

        /// <summary>
        /// Read straight from AccountSettings on each get. Its only change notice is the one raised
        /// in ViewMessagesCommand.
        /// </summary>
        public int NotificationsCount => AccountSettings.NotificationsCount;

        #endregion
    }
}
