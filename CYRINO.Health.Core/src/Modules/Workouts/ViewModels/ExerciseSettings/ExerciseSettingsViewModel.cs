/*
 * Backs the exercise settings screen. Initialize copies each setting from ISettingsService through
 * the public setters. From then on each setter both notifies the view and writes the value
 * straight back to the service, so there is no separate save step. FrequencyInterval is display
 * text only: it starts as a title built from the stored interval and is later replaced by text
 * from ExerciseSettingsFrequencyMessage, which the constructor subscribes to. ShowFrequencies and
 * ShowTypes open the sub-screens and pass IsMenuDisabled on to them. OnFinished drops the message
 * subscription.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings
{
    [BottomNavigation(TabBarType.Training)]
    public class ExerciseSettingsViewModel : AlbevanViewModel<ExerciseSettingsViewModel.ExerciseSettingsParametr>
    {
        /// <summary>
        /// Navigation parameter. Only IsMenuDisabled is read, in Initialize, and it is then
        /// forwarded to both sub-screens.
        /// </summary>
        public class ExerciseSettingsParametr : AlbevanViewModelParameter
        {
            public bool IsMenuDisabled
            {
                get;
                set;
            }
        }

        private readonly ISettingsService _settingsService;
        /// <summary>
        /// Kept so OnFinished can unsubscribe. MvvmCross messenger subscriptions are weak by
        /// default, so holding the token also keeps the subscription alive for the life of this
        /// view model.
        /// </summary>
        private readonly MvxSubscriptionToken _intervalToken;
        private readonly IMvxMessenger _messenger;

        private float _volumeLevel;
        private bool _zoneMotivation;
        private bool _zoneMid;
        private bool _zoneEnd;
        private string _frequencyInterval;
        private bool _isMenuDisabled;
        private bool _keepScreenOn;


        public XStyle TableRowActiveStyle { get; } = new XStyle
        {
            Text = ColorSettings.PrimaryColor,
            Text_Pressed = ColorSettings.PrimaryColor,
            Text_Disabled = ColorSettings.PrimaryColor,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14f
        };

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17f
        };

        public XStyle SubheadMidStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17f
        };

        public ExerciseSettingsViewModel(IMvxMessenger messenger, ISettingsService settingsService)
        {
            _settingsService = settingsService;
            AnalyticsTitle = "General Settings";
            DisplayTitle = "Settings";
            _messenger = messenger;
            // Runs when a frequency message arrives. Only the displayed text is updated here; this
            // class never writes the interval to the service.
            _intervalToken = _messenger.Subscribe<ExerciseSettingsFrequencyMessage>(m => { 
                FrequencyInterval = m.Interval; 
            });
        }

        /// <summary>
        /// Parameter must already be set when this runs. Because each setter writes back what it
        /// was just given, loading also rewrites every stored setting with its own value.
        /// </summary>
        public override System.Threading.Tasks.Task Initialize()
        {
            IsMenuDisabled = Parameter.IsMenuDisabled;
            KeepScreenOn = _settingsService.ShouldKeepScreenOn;
            VolumeLevel = _settingsService.VolumeLevel;
            ZoneMotivation = _settingsService.IsZoneMotivationEnabled;
            ZoneMid = _settingsService.IsHalfwayThroughPromptEnabled;
            ZoneEnd = _settingsService.IsFifteenSecLeftPromptEnabled;
            // The service holds the interval value, while this screen shows only the title that
            // CreateTitle builds from it.
            FrequencyInterval = ExerciseSettingsFrequencyViewModel.CreateTitle(_settingsService.FrequencyInterval);
            return base.Initialize();
        }

        /// <summary>
        /// Every assignment is written to the service after the change notification is raised. This
        /// happens even when the value is unchanged, as it is during Initialize.
        /// </summary>
        public bool KeepScreenOn 
        {
            get { return _keepScreenOn; }
            set 
            { 
                _keepScreenOn = value;
                RaisePropertyChanged(() => KeepScreenOn);
                _settingsService.ShouldKeepScreenOn = KeepScreenOn;
            }
        }

        public float VolumeLevel 
        {
            get { return _volumeLevel; }
            set 
            { 
                _volumeLevel = value;
                RaisePropertyChanged(() => VolumeLevel);
                _settingsService.VolumeLevel = VolumeLevel;
            }
        }

        public bool ZoneMotivation 
        {
            get { return _zoneMotivation; }
            set 
            { 
                _zoneMotivation = value;
                RaisePropertyChanged(() => ZoneMotivation);
                _settingsService.IsZoneMotivationEnabled = ZoneMotivation;
            }
        }

        public bool ZoneMid 
        {
            get { return _zoneMid; }
            set 
            { 
                _zoneMid = value;
                RaisePropertyChanged(() => ZoneMid);
                _settingsService.IsHalfwayThroughPromptEnabled = ZoneMid;
            }
        }

        public bool ZoneEnd
        {
            get { return _zoneEnd; }
            set 
            { 
                _zoneEnd = value;
                RaisePropertyChanged(() => ZoneEnd);
                _settingsService.IsFifteenSecLeftPromptEnabled = ZoneEnd;
            }
        }

        /// <summary>
        /// Unlike the other settings, this setter does not touch the service; it only changes the
        /// text shown.
        /// </summary>
        public string FrequencyInterval 
        {
            get { return _frequencyInterval; }
            set 
            {
                _frequencyInterval = value;
                RaisePropertyChanged(() => FrequencyInterval);
            }
        }

        /// <summary>
        /// Set only from the navigation parameter in Initialize. It is passed on to each sub-screen
        /// so they share the same menu state.
        /// </summary>
        public bool IsMenuDisabled
        {
            get { return _isMenuDisabled; }
            set
            {
                _isMenuDisabled = value;
                RaisePropertyChanged(() => IsMenuDisabled);
            }
        }

        /// <summary>
        /// A new command is built on each read. Its enabled state comes from
        /// this.CanExecuteCommand() at the moment the command is built.
        /// </summary>
        public ICommand ShowFrequencies
        {
            get
            {
                return new AlbevanCommand(() =>
                {
					var param = new ExerciseSettingsFrequencyViewModel.ExerciseSettingsFrequencyParametr
					{
						IsMenuDisabled = IsMenuDisabled
					};
					NavigationService.Navigate<ExerciseSettingsFrequencyViewModel, ExerciseSettingsFrequencyViewModel.ExerciseSettingsFrequencyParametr>(param);
                },
                    this.CanExecuteCommand());
            }
        }

        public ICommand ShowTypes
        {
            get
            {
                return new AlbevanCommand(() =>
                {
                    // This screen always opens the types list with IsWithoutCardioMonitor set to
                    // false.
                    var param = new ExerciseSettingsTypesViewModel.ExerciseSettingsTypesParametr
					{
						IsMenuDisabled = IsMenuDisabled,
						IsWithoutCardioMonitor = false
					};
                    NavigationService.Navigate<ExerciseSettingsTypesViewModel, ExerciseSettingsTypesViewModel.ExerciseSettingsTypesParametr>(param);
                },
                    this.CanExecuteCommand());
            }
        }

        /// <summary>
        /// Unsubscribing stops later frequency messages from updating FrequencyInterval once the
        /// screen is finished. The null check covers a token that was never obtained.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            if (_intervalToken != null)
            {
                _messenger.Unsubscribe<ExerciseSettingsFrequencyMessage>(_intervalToken);
            }
        }
    }
}
