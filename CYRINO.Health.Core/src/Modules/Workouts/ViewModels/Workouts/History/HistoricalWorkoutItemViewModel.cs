/*
 * Represents one completed workout in a history list, holding its identity, name, duration, local
 * completion time and workout type. A click either toggles selection or opens a recap screen.
 * While the row is in edit mode, clicks flip IsChecked, and each real change is announced through
 * the messenger as a SelectionChangedMessage. Outside edit mode, clicks run View, which picks the
 * cardio, no-heart-rate or strength recap view model from the workout type and passes a shared
 * parameter object built from Key. The fixed label styles and divider colour are exposed for the
 * view to bind to.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Strength;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History
{
    public class HistoricalWorkoutItemViewModel : AlbevanViewModel
    {
        public int ID { get; }

        /// <summary>
        /// Plain auto-property, so changing Key raises no property-change notification, and a recap
        /// opened afterwards gets the new value.
        /// </summary>
        public string Key { get; set; }

        public string Name { get; private set; }

        public double Duration { get; private set; }

        public DateTime DateComplete { get; private set; }

        public string ResultKey { get; private set; }

        /// <summary>
        /// Set only in the constructor; View switches on it to choose the recap screen and also
        /// copies it into the navigation parameters.
        /// </summary>
        private readonly WorkoutType _type;
        private readonly IMvxMessenger _messenger;
        private WorkoutSessionType _activityType;
        private bool _isInEditMode;
        private bool _isChecked;
        private ICommand _clickCommand;
        private bool _isDataLoading;

        public WorkoutSessionType ActivityType
        {
            get { return _activityType; }
            set { SetProperty(ref _activityType, value); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { SetProperty(ref _isInEditMode, value); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Compared before SetProperty runs, because afterwards the field already equals
                // value and the difference would be lost.
                var isChanged = _isChecked != value;

                SetProperty(ref _isChecked, value);

                // Selection messages go out only in edit mode and only on a real change, so
                // setting the same value twice publishes nothing.
                if (IsInEditMode && isChanged)
                {
                    _messenger.Publish(new SelectionChangedMessage(this));
                }
            }
        }

        /// <summary>
        /// The command is created on first access and cached, so every later read returns the same
        /// instance.
        /// </summary>
        public ICommand ClickCommand
            => _clickCommand ?? (_clickCommand = new AlbevanAsyncCommand(async () =>
            {
                if (IsInEditMode)
                {
                    // Going through the property rather than the field makes the toggle raise the
                    // selection message.
                    IsChecked = !IsChecked;
                }
                else
                {
                    // Task.Run with an async delegate starts View on a thread-pool thread and
                    // awaits the task View returns.
                    await Task.Run(View);
                }
            }));

        /// <summary>
        /// Fixed per-row styles; text and background use one colour for the normal, pressed and
        /// disabled states, so the row looks the same when pressed.
        /// </summary>
        public XStyle TitleLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = 0,
            LineHeight = 18
        };

        public XStyle HintLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            LineHeight = 18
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
            Size = 17
        };

        public XStyle LayoutStyle { get; } = AppRes.StyleGuide.SingleLineLayoutItemStyle;

        public XColor DividerColor { get; } = AppRes.ColorGuide.Gray10;

        /// <summary>
        /// The messenger is resolved from the Mvx container here, so that container must be set up
        /// before any row is created.
        /// </summary>
        public HistoricalWorkoutItemViewModel(WorkoutType type, int id, string key, string name,
            double duration, DateTime dateEnded, string resultKey, WorkoutSessionType activityType)
        {
            _type = type;
            _messenger = Mvx.Resolve<IMvxMessenger>();
            ID = id;
            Key = key;
            Name = name;
            Duration = duration;
            // Converts to local time for display; a value whose Kind is Unspecified is treated as
            // UTC, and one already Local is returned unchanged.
            DateComplete = dateEnded.ToLocalTime();
            ResultKey = resultKey;
            ActivityType = activityType;
        }

        /// <summary>
        /// Virtual, so a subclass can change how the loading flag behaves; View checks it first.
        /// </summary>
        public virtual bool IsDataLoading
        {
            get { return _isDataLoading; }
            set { SetProperty(ref _isDataLoading, value); }
        }

        private async Task View()
        {
            // While loading, a click does nothing: no message, no navigation and no exception.
            if (IsDataLoading)
            {
                return;
            }
            // Every recap opened from history shows the repeat and favourite actions and hides the
            // view-history action, and it finds the workout through Key.
            var workoutParam = new BaseWorkoutRecapViewModel.WorkoutParametrs
            {
                ShowRepeatWorkout = true,
                ShowFavoriteIcon = true,
                ShowViewHistory = false,
                UserWorkoutKey = Key,
                Type = _type
            };

            switch (_type)
            {
                case WorkoutType.None:
                    {
                        // Shows a toast and stays on the list instead of throwing.
                        ToastService.ShowMessage("Sorry, something wrong with current workout", ToastType.Default);
                        break;
                    }
                case WorkoutType.Cardio:
                    {
                        // A cardio workout with this exact ID gets the error dialog instead of
                        // navigation; all other cardio IDs open the cardio recap.
                        if (ID == 259)
                        {
                            await AlertDialogService.ShowOkDialog(ErrorGettingDataDialog.Title,
                                ErrorGettingDataDialog.Message, ErrorGettingDataDialog.PositiveText);
                            break;
                        }

                        await NavigationService.Navigate<CardioWorkoutRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(
                            workoutParam);
                        break;
                    }
                case WorkoutType.WithoutHR:
                    {
                        await NavigationService.Navigate<CardioWorkoutWithoutHRRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(
                            workoutParam);
                        break;
                    }
                case WorkoutType.Strength:
                    {
                        await NavigationService.Navigate<StrengthWorkoutRecapViewModel, BaseWorkoutRecapViewModel.WorkoutParametrs>(
                            workoutParam);
                        break;
                    }
                // Any WorkoutType value not handled above throws. The exception escapes View and
                // surfaces through the awaited ClickCommand delegate.
                default:
                    throw new Exception($"{nameof(WorkoutType)}.{_type} is not supported");
            }
        }
    }
}
