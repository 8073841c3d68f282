/*
 * Bindable row for one on/off prompt-type setting, with Name as its label, Key as the setting it
 * controls and two fixed styles. Setting Value writes straight through to the settings service, so
 * the row needs no separate save step.
 */
using MvvmCross.Core.ViewModels;
using static CYRINO.Health.Core.Entity.DB.DBSetting;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings
{
    public class ExerciseSettingsTypeItemViewModel : MvxNotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Used only by the Value setter to persist changes.
        /// </summary>
        private readonly ISettingsService _settingsService;

        #endregion

        #region Properties

        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                SetProperty(ref _name, value);
            }
        }

        private bool _value;

        public bool Value
        {
            get
            {
                return _value;
            }

            set
            {
                SetProperty(ref _value, value);
                // Runs on every set, even when SetProperty found the value unchanged, and uses the
                // current Key; assign Key before Value in an object initializer, or the first
                // write goes under the default Key.
                _settingsService.SaveSetting(Key, Value);
            }
        }

        public Setting Key { get; set; }

        public XStyle LayoutListItemClickableStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.GrayTabs,
            Background_Disabled = AppRes.ColorGuide.White
        };

        public XStyle PromptTypeStyle { get; } = new XStyle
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

        #endregion

        #region Construct

        public ExerciseSettingsTypeItemViewModel(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        #endregion

    }
}
