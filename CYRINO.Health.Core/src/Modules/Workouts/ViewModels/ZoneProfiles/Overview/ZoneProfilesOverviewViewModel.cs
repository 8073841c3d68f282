/*
 * Lists stored metabolic profiles as selectable rows, followed by a row for creating a custom
 * profile. Selecting a row publishes the chosen key and closes the screen. The create row and
 * CreateProfileCommand open the profile wizard. A subscription to profile-update messages rebuilds
 * both lists, and the subscription is removed in OnFinished.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Overview
{
    [BottomNavigation(TabBarType.Training)]
    public class ZoneProfilesOverviewViewModel : AlbevanViewModel
    {
        public ICommand CreateProfileCommand { get; private set; }

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17
        };

        public XStyle Body1MidStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14
        };

        public XStyle ZoneProfilesHeaderStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        private readonly IMvxMessenger _messenger;
        private readonly IWorkoutDataManager _dataManager;

        private List<ZoneProfileSelectItemModel> _profiles;
        /// <summary>
        /// Profiles holds only stored profiles. Source holds the same rows plus the trailing create
        /// entry.
        /// </summary>
        private List<ZoneProfileSelectItemModel> _source;

        /// <summary>
        /// The token must stay referenced for the subscription to stay active, because the
        /// MvvmCross messenger holds subscriptions weakly by default.
        /// </summary>
        private readonly MvxSubscriptionToken _token;

        /// <summary>
        /// Profiles are loaded in the constructor, so both lists are filled before the view binds.
        /// </summary>
        public ZoneProfilesOverviewViewModel(IMvxMessenger messenger, IWorkoutDataManager dataManager)
        {
            AnalyticsTitle = "Zone Profiles";
            DisplayTitle = AppRes.Strings.ZoneProfiles;

            _dataManager = dataManager;

            _messenger = messenger;
            _token = _messenger.Subscribe<ZoneProfilesUpdatedMessage>(OnProfilesUpdated);
            CreateProfileCommand = new AlbevanCommand(Create);
            LoadProfiles();
        }

        /// <summary>
        /// Each call builds new row objects and new lists, then raises change notices for both
        /// properties.
        /// </summary>
        private void LoadProfiles()
        {
            Profiles = _dataManager.GetMetabolicProfiles().Select((p) =>
            {
                return new ZoneProfileSelectItemModel(p, Select);
            }).ToList();
            // Source is assigned, with its change notice raised, only after the create entry is
            // added, so the entry is already in the list when the view reads it on that notice.
            var source = Profiles.ToList();
            //add custom profile template
            source.Add(new CreateZoneProfileSelectItemModel((obj) => Create()));
            Source = source;
        }

        private void Create()
        {
            NavigationService.Navigate<ZoneProfileWizardStepOneViewModel>();
        }

        /// <summary>
        /// Publishes the key before closing, so listeners get the choice while this screen is still
        /// open. The close call is not awaited.
        /// </summary>
        private void Select(string key)
        {
            _messenger.Publish(new ZoneProfileSelectedMessage(this, key));
            NavigationService.Close(this);
        }

        /// <summary>
        /// Runs on every ZoneProfilesUpdatedMessage, including the one published after a profile is
        /// deleted, and rebuilds the lists from storage.
        /// </summary>
        private void OnProfilesUpdated(ZoneProfilesUpdatedMessage msg)
        {
            LoadProfiles();
        }

        /// <summary>
        /// The setter raises a change notice on every assignment, even when the same list is set
        /// again.
        /// </summary>
        public List<ZoneProfileSelectItemModel> Profiles
        {
            get { return _profiles; }
            private set
            {
                _profiles = value;
                RaisePropertyChanged(() => Profiles);
            }
        }

        public List<ZoneProfileSelectItemModel> Source
        {
            get { return _source; }
            private set
            {
                _source = value;
                RaisePropertyChanged(() => Source);
            }
        }

        /// <summary>
        /// Removes the update subscription so this view model no longer reloads once it is
        /// finished.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            if (_token != null)
            {
                _messenger.Unsubscribe<ZoneProfilesUpdatedMessage>(_token);
            }
        }


        public string Description
        {
            get { return AppRes.Strings.ZoneProfileOverviewDescription; }
        }

        public string ZoneProfiles
        {
            get { return AppRes.Strings.ZoneProfiles; }
        }
    }
}
