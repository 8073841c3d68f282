/*
 * Sets up a cardio workout that runs without a heart rate monitor, before tracking starts.
 * Initialize reads the navigation parameter, the saved settings and the stored workout, then fills
 * in the title, description, favorite state and activity type. The volume, keep-screen-on and
 * track-route setters write each change straight back to the settings service. Route tracking on
 * iOS also depends on the location permission state. StartWorkoutCommand replaces this screen with
 * the tracking screen and publishes a started message. A messenger subscription keeps the prompt
 * frequency label current until the user goes back.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Util;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioWorkoutWithoutHRViewModel : AlbevanViewModel<CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>, IGpsSettingsListener
    {
        protected readonly IGPSChecker _gpsChecker;
        protected readonly IMvxMessenger _messenger;
        protected readonly IWorkoutDataManager WorkoutDataManager;
        protected readonly ISettingsService SettingsService;

        protected int _id;
        protected string _title;
        protected string _description;
        /// <summary>
        /// Starts true and is not changed in this class. In the iOS branch of IsTrackRouteOn it
        /// decides whether the Track Your Route dialog is shown and whether tracking is forced on.
        /// </summary>
        protected bool _isWithoutHR = true;
        protected WorkoutSessionType _selectedActivity;
        /// <summary>
        /// Stays null unless the parameter carries a defined WorkoutSessionType value. Null makes
        /// SetInitialActivityType fall back to the last used type.
        /// </summary>
        protected WorkoutSessionType? _initialActivityType;
        protected bool _isTrackRouteOn;
        protected bool _isFavorited;
        protected bool _isNavigating;

        protected ICommand _selectActivityCommand;
        /// <summary>
        /// Kept so OnBackPressed can remove the frequency subscription.
        /// </summary>
        protected readonly MvxSubscriptionToken _intervalToken;

        public ICommand ShowFrequencies { get; set; }

        public ICommand ShowTypes { get; set; }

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

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.RobotoSlab_Light,
            Size = 21
        };

        public virtual XStyle AnchoredButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,

            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray11,

            Font = FontType.RobotoSlab_Light,
            Size = 34
        };

        public XStyle Caption1WhiteStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.RobotoSlab_Light,
            Size = 12
        };

        public XStyle Caption2LightStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray7,
            Text_Pressed = AppRes.ColorGuide.Gray7,
            Text_Disabled = AppRes.ColorGuide.Gray7,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.System_Regular,
            Size = 12
        };

        public XStyle TableRowExpandableTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,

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

        public XStyle Body2Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.System_Bold,
            Size = 14
        };

        public XStyle StepCaptionStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray11,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.RobotoSlab_Light,
            Size = 12
        };

        public virtual XStyle Caption2ActiveStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.System_Regular,
            Size = 12,
        };

        public virtual XColor TintColor { get; } = AppRes.ColorGuide.Green;

        public CardioWorkoutWithoutHRViewModel(IMvxMessenger messenger, IGPSChecker gpsChecker, IWorkoutDataManager dataManager, ISettingsService settingsService)
        {
            _messenger = messenger;
            _gpsChecker = gpsChecker;
            WorkoutDataManager = dataManager;
            SettingsService = settingsService;

            _intervalToken = _messenger.Subscribe<ExerciseSettingsFrequencyMessage>(m =>
            {
                FrequencyInterval = m.Interval;
            });

            // No result is awaited here, so the frequency label changes only through the
            // subscribed ExerciseSettingsFrequencyMessage.
            ShowFrequencies = new AlbevanCommand(() =>
            {
                var param = new ExerciseSettingsFrequencyViewModel.ExerciseSettingsFrequencyParametr
                {
                    IsMenuDisabled = true
                };

                NavigationService.Navigate<ExerciseSettingsFrequencyViewModel, ExerciseSettingsFrequencyViewModel.ExerciseSettingsFrequencyParametr>(param);
            });

            ShowTypes = new AlbevanCommand(() =>
            {
                var param = new ExerciseSettingsTypesViewModel.ExerciseSettingsTypesParametr
                {
                    IsMenuDisabled = true,
                    IsWithoutCardioMonitor = true
                };

                NavigationService.Navigate<ExerciseSettingsTypesViewModel, ExerciseSettingsTypesViewModel.ExerciseSettingsTypesParametr>(param);
            });
        }

        public override Task Initialize()
        {
            _id = Parameter.Id;

            // The raw int is cast first and then checked. For example, an ActivityType of -1 that
            // matches no enum member leaves _initialActivityType null.
            if (Enum.IsDefined(typeof(WorkoutSessionType), (WorkoutSessionType)Parameter.ActivityType))
            {
                _initialActivityType = (WorkoutSessionType)Parameter.ActivityType;
            }

            ShowBlockingLoader = true;

            // These assignments go through the setters, so the values just read are also written
            // back to SettingsService.
            KeepScreenOn = SettingsService.ShouldKeepScreenOn;
            VolumeLevel = SettingsService.VolumeLevel;
            // The label holds the display title built by CreateTitle, not the raw stored interval.
            FrequencyInterval = ExerciseSettingsFrequencyViewModel.CreateTitle(SettingsService.FrequencyInterval);

            // The workout is treated as possibly null below, giving a null Description and a false
            // IsFavorited.
            _workout = WorkoutDataManager.GetWorkout(_id);

            // Assigning through the setter applies its platform rules. On iOS this can start a
            // permission request or show a dialog during initialization.
            IsTrackRouteOn = SettingsService.IsTrackRoute;
            //For Android, the permissions are handled at the operating system level, and GPS is either ON or OFF.
            //For Apple, status of Always Upon is tracked independent of Track Route setting. But must be set for logging.
            if (AppRes.Platform == PlatformType.iOS && _gpsChecker.Status == LocationServiceState.Authorized)
            {
                // With permission already granted, the setter's Authorized and _isWithoutHR branch
                // stores true whatever was read from settings.
                IsTrackRouteOn = true;
            }

            Analytics.TrackView(string.Format("Workouts: Cardio: [{0}]", "No HR Freeflow"));

            Title = AppRes.Strings.WorkoutDetails;
            Description = _workout?.Description;
            IsFavorited = _workout?.IsFavorite ?? false;
            // Runs after _id and the parameter are read, because it may save the chosen type as
            // the last used one.
            SetInitialActivityType();
            ShowBlockingLoader = false;

            return base.Initialize();
        }

        public string Title
        {
            get => _title;
            set
            {
                SetProperty(ref _title, value);
                // The screen header mirrors the title on every assignment.
                DisplayTitle = _title;
            }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public WorkoutSessionType SelectedActivity
        {
            get => _selectedActivity;
            set => SetProperty(ref _selectedActivity, value);
        }

        public bool IsFavorited
        {
            get => _isFavorited;
            set => SetProperty(ref _isFavorited, value);
        }

        private float _volumeLevel;
        public float VolumeLevel
        {
            get => _volumeLevel;
            set
            {
                _volumeLevel = value;
                RaisePropertyChanged(() => VolumeLevel);

                // Every assignment is persisted, including the one made during Initialize.
                SettingsService.VolumeLevel = VolumeLevel;
            }
        }

        public string TypesOfPrompts => AppRes.Strings.TypesOfPrompts;
        public string FrequencyOfPrompts => AppRes.Strings.FrequencyOfPrompts;

        private string _frequencyInterval;
        public string FrequencyInterval
        {
            get => _frequencyInterval;
            set
            {
                _frequencyInterval = value;
                RaisePropertyChanged(() => FrequencyInterval);
            }
        }

        private bool _keepScreenOn;
        public bool KeepScreenOn
        {
            get => _keepScreenOn;
            set
            {
                _keepScreenOn = value;
                RaisePropertyChanged(() => KeepScreenOn);
                // Written through to settings on each assignment, like VolumeLevel.
                SettingsService.ShouldKeepScreenOn = KeepScreenOn;
            }
        }

        /// <summary>
        /// On Android the value is stored as given. On iOS the stored value depends on the location
        /// status. For example, with status Authorized and the field already false, assigning false
        /// still ends as true through the _isWithoutHR branch. Every path ends by persisting the
        /// field.
        /// </summary>
        public bool IsTrackRouteOn
        {
            get => _isTrackRouteOn;
            set
            {
                if (AppRes.Platform == PlatformType.Android)
                {
                    SetProperty(ref _isTrackRouteOn, value);
                }
                else
                {
                    var statusLS = _gpsChecker.Status;

                    if (value && statusLS != LocationServiceState.Authorized)
                    {
                        if (statusLS == LocationServiceState.NotDetermined)
                        {
                            //ask LS only once
                            _gpsChecker.CheckStatus(() =>
                            {
                                _isTrackRouteOn = true;
                                RaisePropertyChanged(nameof(IsTrackRouteOn));
                                SettingsService.IsTrackRoute = _isTrackRouteOn;
                            },
                            () =>
                            {
                                _isTrackRouteOn = false;
                                RaisePropertyChanged(nameof(IsTrackRouteOn));
                                SettingsService.IsTrackRoute = _isTrackRouteOn;
                            });
                        }
                        else
                        {
                            _gpsChecker.ShowLocationDialog(cardioWorkout: true);
                            // The recursive assignment of false reaches the final else branch,
                            // because the status is not Authorized, and stores false. Notification
                            // and persisting then run once in the inner call and once more in the
                            // outer one.
                            IsTrackRouteOn = false;
                        }
                    }
                    //show Dyalog "Track Your Route" only once
                    else if (statusLS == LocationServiceState.Authorized &&
                           !value &&
                           _isTrackRouteOn)  //has been changed from false to true previously
                    {
                       
                        if (_isWithoutHR)
                        {
                            AlertDialogService.ShowOkDialog(
                                                    TrackRouteDialogResource.Title,
                                                    TrackRouteDialogResource.Message,
                                                    TrackRouteDialogResource.PositiveText)
                                                    .ContinueWith(t => {}, TaskScheduler.FromCurrentSynchronizationContext());
                        }

                        // Turning tracking off after it was on is the only iOS path that stores
                        // false while permission is granted and _isWithoutHR is true.
                        _isTrackRouteOn = false;
                    }
                    //below condition because of workout on HR-devices doesn't show name Track Your Route
                    else if (statusLS == LocationServiceState.Authorized && _isWithoutHR)
                    {
                        _isTrackRouteOn = true;
                    }
                    else
                    {
                        _isTrackRouteOn = value;
                    }

                    RaisePropertyChanged(nameof(IsTrackRouteOn));
                }

                // Also runs in the NotDetermined case, where it persists the value held before the
                // permission callback fires.
                SettingsService.IsTrackRoute = _isTrackRouteOn;
            }
        }

        /// <summary>
        /// Created once on first access and cached in the field.
        /// </summary>
        public ICommand SelectActivityCommand =>
            _selectActivityCommand ?? (_selectActivityCommand = new AlbevanAsyncCommand(async () =>
                                    {
                                        // Waits for the activity picker to return. A null result
                                        // or a null SessionType, such as when the user backs out,
                                        // keeps the current selection.
                                        var result = await NavigationService.Navigate<ActivityTypeViewModel, ActivityTypeViewModel.ActivityParameter, ActivityTypeViewModel.ActivityParameter>(new ActivityTypeViewModel.ActivityParameter(SelectedActivity));
                                        var sessionType = result?.SessionType;

                                        if (sessionType != null)
                                        {
                                            SelectedActivity = (WorkoutSessionType)sessionType;
                                            // Saved as the last used type so a later screen
                                            // without an explicit type can start from it.
                                            WorkoutDataManager.UpdateOrSaveLastUsedActivltyType(SelectedActivity);
                                        }
                                    }));


        /// <summary>
        /// A new command is built on every read of the property. The started message is published
        /// only after Replace has finished swapping this screen for the tracking screen, and it
        /// carries the workout id.
        /// </summary>
        public virtual ICommand StartWorkoutCommand =>
            new AlbevanAsyncCommand(async () =>
            {
                var parameter = new CardioTrackingLauncherParameter { WorkoutId = _id, IsTrackRouteOn = IsTrackRouteOn };
                await NavigationService.Replace<CardioWorkoutWithoutHRViewModel, CardioTrackingWithoutHRViewModel, CardioTrackingLauncherParameter>(parameter);
                // Replace does not pass through OnBackPressed, so the frequency subscription is
                // still in place at this point.
                _messenger.Publish(new CardioWorkoutIsStartedMessage(this, _id));
            });

        public ICommand FavoriteCommand => new AlbevanCommand(UpdateFavorite);

        /// <summary>
        /// Can-execute always returns true, and each toggle goes through the IsTrackRouteOn setter
        /// rules.
        /// </summary>
        public ICommand TrackRouteCommand => new AlbevanCommand<bool>(enabled => { IsTrackRouteOn = enabled; }
                    , e => { return true; });

        public ICommand RecheckLocationServiceState => new AlbevanCommand(() =>
        {
            // Keeps tracking on only if it is on and permission is granted. For example, true with
            // status Denied gives false. On iOS an authorized result of false can still be turned
            // into true by the setter's _isWithoutHR branch.
            IsTrackRouteOn &= _gpsChecker.Status == LocationServiceState.Authorized;
        });

        /// <summary>
        /// Only this back path unsubscribes from frequency messages before base handling.
        /// </summary>
        public override Task<bool> OnBackPressed()
        {
            if (_intervalToken != null)
            {
                _messenger.Unsubscribe<ExerciseSettingsFrequencyMessage>(_intervalToken);
            }

            return base.OnBackPressed();
        }

        /// <summary>
        /// Analytics records only the change from not favorited to favorited. After toggling, the
        /// new state is saved and broadcast with WorkoutType.WithoutHR so other screens can update.
        /// </summary>
        protected virtual void UpdateFavorite()
        {
            if (!IsFavorited)
            {
                AnalyticsEx.TrackAction($"Favorite: [{_workout?.Name}]", AnalyticsTitle);
            }

            IsFavorited = !IsFavorited;
            WorkoutDataManager.FavoriteWorkout(_id, IsFavorited);

            _messenger.Publish(new WorkoutFavoriteStatusUpdatedMessage(this, WorkoutType.WithoutHR, _id, IsFavorited));
        }

        /// <summary>
        /// An explicit type from the parameter is also saved as the last used type. Otherwise the
        /// last used type is read back and nothing is saved.
        /// </summary>
        protected void SetInitialActivityType()
        {
            if (_initialActivityType != null)
            {
                SelectedActivity = _initialActivityType.Value;
                WorkoutDataManager.UpdateOrSaveLastUsedActivltyType(SelectedActivity);
            }
            else
            {
                SelectedActivity = WorkoutDataManager.GetLastSelectedActivityType();
            }
        }

        /// <summary>
        /// Rechecks the location status each time the screen appears. Unlike the callbacks inside
        /// the setter, these callbacks assign through IsTrackRouteOn, so its platform rules apply
        /// again.
        /// </summary>
        public override void ScreenAppeared()
        {
            base.ScreenAppeared();

            _gpsChecker.CheckStatus(() =>
            {
                IsTrackRouteOn = true;
            },
            () =>
            {
                IsTrackRouteOn = false;
            });
        }

        public void GoToSettings()
        {
        }

        /// <summary>
        /// Called through IGpsSettingsListener when the settings prompt is dismissed. It turns
        /// tracking off through the setter, which also persists the change.
        /// </summary>
        public void CancelSettings()
        {
            IsTrackRouteOn = false;
        }

        /// <summary>
        /// Loaded once in Initialize from _id and read by UpdateFavorite for the analytics name.
        /// </summary>
        private DBWorkout _workout;

        /// <summary>
        /// Navigation input. Id selects the workout, and ActivityType is a raw int that Initialize
        /// accepts only when it names a defined WorkoutSessionType.
        /// </summary>
        public class CardioWorkoutParametr : AlbevanViewModelParameter
        {
            public int Id { get; set; }

            public int ActivityType { get; set; }
        }
    }
}
