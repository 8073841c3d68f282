/*
 * The editable "Today" row of a measure history list. Its text passes through the given validator
 * when the row is built and on every set. Reads turn commas into dots, and ValueEdited compares
 * the current text with the initial text.
 */
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems
{
    public class MeasureHistoryItemTodayViewModel : MeasureHistoryItemViewModel, IMeasurementItem
    {
        private string _measureValue;
        private readonly BaseMeasureValidator _validator;
        private readonly string _initialMeasureValue;

        public string Placeholder { get; } = "add";
        public override XStyle MeasureValueStyle { get; } = new XStyle
        {   
            Font = FontType.System_Regular,
            Size = AppRes.Platform.Equals(PlatformType.Android) ? 12 : 17,
            Text = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Focused = AppRes.ColorGuide.Green,
            Text_Hint = AppRes.ColorGuide.Green,
            Text_Hint_Disabled = AppRes.ColorGuide.Green,
            Text_Hint_Pressed = AppRes.ColorGuide.Green
        };

        public MeasureHistoryItemTodayViewModel(MeasurementType measurementType, BaseMeasureValidator validator, string initialValue)
        {
            _validator = validator;
            MeasureType = measurementType;
            MeasureUnit = measurementType.Unit();
            _initialMeasureValue = initialValue;
            // The previous value is given as an empty string here. If no validator is passed,
            // _measureValue stays null.
            _measureValue = _validator?.Validate(_initialMeasureValue, string.Empty);
            Name = "Today";
        }

        /// <summary>
        /// Equals is called on the initial text, so initialValue must not be null. Any change the
        /// validator makes to that text also counts as an edit.
        /// </summary>
        public bool ValueEdited => !_initialMeasureValue.Equals(_measureValue);

        public override string MeasureValue
        {
            // Only the returned text is normalised: a stored "12,5" reads as "12.5", while
            // _measureValue keeps the comma.
            get { return _measureValue?.Replace(",", "."); }
            set
            {
                // The current stored value goes to Validate along with the new text. Both
                // notifications are raised because unit visibility is derived from MeasureValue.
                _measureValue = _validator?.Validate(value, _measureValue);
                RaisePropertyChanged(() => MeasureValue);
                RaisePropertyChanged(() => IsMeasureUnitVisible);
            }
        }

        public string MeasureUnit { get; set; }
        public MeasurementType MeasureType { get; set; }
        /// <summary>
        /// True once any text is present, so the unit label is hidden while the field is empty.
        /// </summary>
        public bool IsMeasureUnitVisible => !string.IsNullOrEmpty(MeasureValue);
    }
}
