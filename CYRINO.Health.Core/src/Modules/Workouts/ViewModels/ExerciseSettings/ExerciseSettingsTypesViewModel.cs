/*
 * Builds the on/off rows for the exercise prompt settings screen from navigation parameters and
 * the current settings. Initialize copies the two flags from Parameter, then creates one
 * ExerciseSettingsTypeItemViewModel per prompt. Each row shares this screen's settings service and
 * gets a key, its stored value and a label formatted from AppRes strings. The rows persist their
 * own toggles, so this view model never calls SaveSetting directly.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Services.Interfaces;
using static CYRINO.Health.Core.Entity.DB.DBSetting;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings
{
    [BottomNavigation(TabBarType.Training)]
    public class ExerciseSettingsTypesViewModel : AlbevanViewModel<ExerciseSettingsTypesViewModel.ExerciseSettingsTypesParametr>
    {
        #region Constants

        /// <summary>
        /// Values supplied on navigation; Initialize reads them once, so later changes to this
        /// object do not reach the screen.
        /// </summary>
        public class ExerciseSettingsTypesParametr : AlbevanViewModelParameter
        {
            public bool IsMenuDisabled { get; set; }
            public bool IsWithoutCardioMonitor { get; set; }
        }

        #endregion

        #region Methods

        private readonly ISettingsService _settingsService;

        private List<ExerciseSettingsTypeItemViewModel> _types;
        /// <summary>
        /// Set and read only inside Initialize, where it decides whether the heart rate and zone
        /// rows are built.
        /// </summary>
        private bool _isWithoutCardioMonitor;
        private bool _isMenuDisabled;

        #endregion

        #region Properties

        public XStyle Body1MidStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14f
        };

        #endregion

        #region Construct quickSettings

        public ExerciseSettingsTypesViewModel(ISettingsService settingsService)
        {
            _settingsService = settingsService;

            // Both titles get the same fixed text, while the row names come from AppRes.Strings.
            AnalyticsTitle = "Prompt Types";
            DisplayTitle = "Prompt Types";
        }

        #endregion

        #region Publics

        public List<ExerciseSettingsTypeItemViewModel> Types
        {
            get
            {
                return _types;
            }

            // Raises a change even when the same list is assigned again. Because it is a plain
            // List, adding or removing rows later would not notify the view, so a new list has to
            // be assigned instead.
            set
            {
                _types = value;
                RaisePropertyChanged(() => Types);
            }
        }

        public bool IsMenuDisabled
        {
            get
            {
                return _isMenuDisabled;
            }

            set
            {
                _isMenuDisabled = value;
                RaisePropertyChanged(() => IsMenuDisabled);
            }
        }

        /// <summary>
        /// Without a cardio monitor the heart rate and zone rows are left out; distance, speed and
        /// pace are always listed.
        /// </summary>
        public override Task Initialize()
        {
            // Parameter must already be set when Initialize runs, since both flags are read from
            // it here.
            IsMenuDisabled = Parameter.IsMenuDisabled;
            _isWithoutCardioMonitor = Parameter.IsWithoutCardioMonitor;

            var types = new List<ExerciseSettingsTypeItemViewModel>();

            // For example, IsWithoutCardioMonitor = true yields three rows and false yields five,
            // with rows shown in the order of the Add calls.
            if (!_isWithoutCardioMonitor)
            {
                // Key comes before Value in each initializer, and assigning Value here already
                // writes the stored value back through the service once per row.
                types.Add(new ExerciseSettingsTypeItemViewModel(_settingsService)
                {
                    Key = Setting.HeartRatePrompt,
                    Value = _settingsService.IsHeartRatePromptEnabled,
                    Name = string.Format(AppRes.Strings.CurrentFormat, AppRes.Strings.HeartRate)
                });

                types.Add(new ExerciseSettingsTypeItemViewModel(_settingsService)
                {
                    Key = Setting.ZonePrompt,
                    Value = _settingsService.IsZonePromptEnabled,
                    Name = string.Format(AppRes.Strings.CurrentFormat, AppRes.Strings.Zone)
                });
            }

            types.Add(new ExerciseSettingsTypeItemViewModel(_settingsService)
            {
                Key = Setting.DistancePrompt,
                Value = _settingsService.IsDistancePromptEnabled,
                Name = string.Format(AppRes.Strings.CurrentFormat, AppRes.Strings.Distance)
            });

            types.Add(new ExerciseSettingsTypeItemViewModel(_settingsService)
            {
                Key = Setting.SpeedPrompt,
                Value = _settingsService.IsSpeedPromptEnabled,
                Name = string.Format(AppRes.Strings.CurrentFormat, AppRes.Strings.Speed)
            });

            types.Add(new ExerciseSettingsTypeItemViewModel(_settingsService)
            {
                Key = Setting.PacePrompt,
                Value = _settingsService.IsPacePromptEnabled,
                Name = string.Format(AppRes.Strings.CurrentFormat, AppRes.Strings.Pace)
            });

            // Assigned only after every row is added, so the view gets one change carrying the
            // complete list.
            Types = types;

            return base.Initialize();
        }

        #endregion

    }
}
