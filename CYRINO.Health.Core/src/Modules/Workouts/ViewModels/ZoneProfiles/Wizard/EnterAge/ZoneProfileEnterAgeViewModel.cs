/*
 * Collects an age typed as text and a workout frequency picked through three commands, then passes
 * both as integers to ZoneProfileViewAgeZonesViewModel. SetEnteredAge keeps the age text and its
 * parsed number separately, and SetFrequencyLevel changes the frequency and re-raises every
 * property derived from it, including the three option styles. CanProceed combines both inputs: a
 * frequency with a non-zero numeric value and an age within Constants.MINIMUM_AGE and MAXIMUM_AGE.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAge
{
    public class ZoneProfileEnterAgeViewModel : AlbevanViewModel
    {
        #region data

        /// <summary>
        /// Text shown in the age field; it can differ from the typed input after clamping or a
        /// rejected edit.
        /// </summary>
        private string _enteredAge;
        /// <summary>
        /// Parsed age read by CanProceed and Next; MINIMUM_AGE - 1 marks an empty field so it
        /// always fails the range check.
        /// </summary>
        private int numericEnteredAge;
        private WorkoutFrequencyType _frequencyType;

        #endregion

        #region parameters

        public string EnteredAge
        {
            get
            {
                return _enteredAge;
            }
            set
            {
                // EnteredAge is notified even when SetEnteredAge ignored the input, so the view
                // re-reads the stored text and drops the rejected characters.
                SetEnteredAge(value);

                RaisePropertyChanged(() => EnteredAge);
                RaisePropertyChanged(() => CanProceed);
            }
        }

        public WorkoutFrequencyType FrequencyType
        {
            get
            {
                return _frequencyType;
            }
            // Raises only FrequencyType; the Is* flags, their styles and CanProceed are refreshed
            // by SetFrequencyLevel, so change the frequency through it to keep the view in step.
            set
            {
                _frequencyType = value;
                RaisePropertyChanged(() => FrequencyType);
            }
        }
        public bool IsBeginner
        {
            get
            {
                return FrequencyType == WorkoutFrequencyType.Beginner;
            }
        }

        public bool IsWorkoutingTwoThreeTimes
        {
            get
            {
                return FrequencyType == WorkoutFrequencyType.TwoThreeTimes;
            }
        }

        public bool IsWorkoutingThreePlusTimes
        {
            get
            {
                return FrequencyType == WorkoutFrequencyType.ThreePlusTimes;
            }
        }

        public ICommand IsBeginnerCommand { get; private set; }
        public ICommand IsWorkoutingTwoThreeTimesCommand { get; private set; }
        public ICommand IsWorkoutingThreePlusTimesCommand { get; private set; }
        public bool CanProceed
        {
            get
            {
                // Casting to uint treats any frequency whose numeric value is zero as not chosen,
                // whatever the enum member is called.
                return (uint)FrequencyType != default(uint)
                    && numericEnteredAge >= Constants.MINIMUM_AGE 
                    && numericEnteredAge <= Constants.MAXIMUM_AGE;
            }
        }

        public ICommand NextCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        public ICommand BackToOverviewCommand { get; private set; }

        #endregion

        #region styles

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


        /// <summary>
        /// Built on Body1Style, which has to be static because an instance property initializer
        /// cannot reference instance members; the hint and background colors are then set over it.
        /// </summary>
        public XStyle TextFieldStyle { get; } = new XStyle(Body1Style)
        {            
            Text_Hint = AppRes.ColorGuide.Gray7,
            Text_Hint_Pressed = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
        };

        public XStyle ButtonStyle { get; } = new XStyle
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

        public XStyle ButtonBorderedStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 17
        };

        public virtual XColor SelectedButtonColor{get;} = AppRes.ColorGuide.Green;

        #endregion

        #region ctors

        public ZoneProfileEnterAgeViewModel()
        {
            AnalyticsTitle = AppRes.Strings.CreateProfile + " Age";
            DisplayTitle = AppRes.Strings.CreateProfile;

            // SetEnteredAge is called directly, bypassing the EnteredAge setter and its
            // notifications; empty text sets the below-minimum sentinel, and Unknown leaves all
            // three Is* flags false.
            SetEnteredAge(string.Empty);
            SetFrequencyLevel(WorkoutFrequencyType.Unknown);

            IsBeginnerCommand = new AlbevanCommand(() => { SetFrequencyLevel(WorkoutFrequencyType.Beginner); });
            IsWorkoutingTwoThreeTimesCommand = new AlbevanCommand(() => { SetFrequencyLevel(WorkoutFrequencyType.TwoThreeTimes); });
            IsWorkoutingThreePlusTimesCommand = new AlbevanCommand(() => { SetFrequencyLevel(WorkoutFrequencyType.ThreePlusTimes); });

            NextCommand = new AlbevanCommand(Next);
            // Reuses the base class's back command instead of creating a new one.
            BackCommand = OnBackPressedCommand;
            BackToOverviewCommand = new AlbevanCommand(() =>
            {
                NavigationService.Close(this);
            });
        }

        private void SetEnteredAge(string value)
        {
            // Null or empty input clears the text and sets the number one below MINIMUM_AGE, so
            // CanProceed is false.
            if (string.IsNullOrEmpty(value))
            {
                numericEnteredAge = Constants.MINIMUM_AGE - 1;
                _enteredAge = string.Empty;
                return;
            }

            var newAge = 0;
            // Unparseable input returns without touching either field, so the previous text and
            // number stay in place.
            if (!int.TryParse(value, out newAge))
            {
                return;
            }
            // Values above MAXIMUM_AGE are replaced by MAXIMUM_AGE in both fields; values below
            // MINIMUM_AGE are stored as typed and only fail CanProceed.
            if (newAge > Constants.MAXIMUM_AGE)
            {
                _enteredAge = Constants.MAXIMUM_AGE.ToString();
                numericEnteredAge = Constants.MAXIMUM_AGE;
                return;
            }

            // The typed text is kept as is, so "07" stays "07" while the number is 7.
            _enteredAge = value;
            numericEnteredAge = newAge;
        }

        private void SetFrequencyLevel(WorkoutFrequencyType frequency)
        {
            FrequencyType = frequency;

            // Each of these getters is computed from FrequencyType, so all must be re-raised after
            // every change or the view shows a stale selection.
            RaisePropertyChanged(() => IsBeginner);
            RaisePropertyChanged(() => IsWorkoutingTwoThreeTimes);
            RaisePropertyChanged(() => IsWorkoutingThreePlusTimes);

            RaisePropertyChanged(() => BeginnerStyle);
            RaisePropertyChanged(() => TwoThreeTimesStyle);
            RaisePropertyChanged(() => ThreePlusTimesStyle);

            RaisePropertyChanged(() => CanProceed);
        }

        #endregion

        void Next()
        {
            // Both values are sent as integers, with the enum cast to its numeric value.
            var param = new ZoneProfileViewAgeZonesViewModel.ZoneProfileAgeParametr
            {
                Age = numericEnteredAge,
                Frequency = (int)FrequencyType
            };
            NavigationService.Navigate<ZoneProfileViewAgeZonesViewModel, ZoneProfileViewAgeZonesViewModel.ZoneProfileAgeParametr>(param);
        }

        #region styles

        /// <summary>
        /// The accordion collapsed and expanded styles are reused to mark an unselected and a
        /// selected frequency option.
        /// </summary>
        public XStyle SubheadStyle
        {
            get
            {
                return AppRes.StyleGuide.AccordionCollapsedStyle;
            }
        }

        public XStyle SubheadSelectedStyle
        {
            get
            {
                return AppRes.StyleGuide.AccordionExpandedStyle;
            }
        }
        /// <summary>
        /// Each option style picks the selected style only when its frequency is the current one,
        /// so at most one option is highlighted at a time.
        /// </summary>
        public XStyle BeginnerStyle
        {
            get
            {
                return IsBeginner ? SubheadSelectedStyle : SubheadStyle;
            }
        }

        public XStyle TwoThreeTimesStyle
        {
            get
            {
                return IsWorkoutingTwoThreeTimes ? SubheadSelectedStyle : SubheadStyle;
            }
        }

        public XStyle ThreePlusTimesStyle
        {
            get
            {
                return IsWorkoutingThreePlusTimes ? SubheadSelectedStyle : SubheadStyle;
            }
        }

        public static XStyle Body1Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14
        };
        #endregion
    }
}
