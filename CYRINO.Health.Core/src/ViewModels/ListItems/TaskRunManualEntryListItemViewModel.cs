/*
 * Base row for manually entering a run value such as date, distance or duration. The entry type
 * fixes the row name, the editable flag picks green or gray value styling, and on Android an empty
 * value shows the placeholder. Subclasses set DisplayValue from their typed values.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Resources;
using static CYRINO.Health.Core.Resources.AppRes;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels.ListItems
{
    public class TaskRunManualEntryListItemViewModel : MvxNotifyPropertyChanged
    {
        private string _displayValue;

        /// <summary>
        /// The name comes from the enum's display text; the placeholder is the localized "Enter"
        /// string on Android and a lowercase literal on other platforms.
        /// </summary>
        public TaskRunManualEntryListItemViewModel(TaskRunManualEntryType type, bool isEditable)
        {
            Type = type;
            IsEditable = isEditable;
            Name = EnumHelper.Display(Type);
            Placeholder = AppRes.Platform == PlatformType.Android
                ? Strings.Enter
                : "enter";
        }

        public TaskRunManualEntryType Type { get; }

        public bool IsEditable { get; }

        public string Name { get; }

        public string Placeholder { get; }

        /// <summary>
        /// On Android an empty or null value is returned as the placeholder text, so the view shows
        /// it in the value slot; on other platforms the raw value, possibly null or empty, is
        /// returned. SetProperty compares against the stored field, so a placeholder shown by the
        /// getter never counts as a value.
        /// </summary>
        public virtual string DisplayValue
        {
            get
            {
                if (string.IsNullOrEmpty(_displayValue)
                    && AppRes.Platform == PlatformType.Android)
                {
                    return Placeholder;
                }
                return _displayValue;
            }
            set => SetProperty(ref _displayValue, value);
        }

        /// <summary>
        /// Styles are created once per row instance and never change.
        /// </summary>
        public XStyle NameStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17,
            LetterSpacing = 0,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4
        };

        /// <summary>
        /// Non-editable rows get the gray calculated style and editable rows the green one;
        /// IsEditable is fixed at construction, so the choice never changes for a row.
        /// </summary>
        public XStyle ValueStyle
        {
            get
            {
                if (!IsEditable)
                {
                    return CalculatedValueStyle;
                }
                return EditableValueStyle;
            }
        }

        /// <summary>
        /// The size is picked per platform by AppRes.PlatformValue; hint colors match the text
        /// color so the placeholder looks like a value.
        /// </summary>
        public XStyle EditableValueStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = AppRes.PlatformValue(17, 12),
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
            Text_Focused = AppRes.ColorGuide.Green,
            Text_Hint = AppRes.ColorGuide.Green,
            Text_Hint_Disabled = AppRes.ColorGuide.Green,
            Text_Hint_Pressed = AppRes.ColorGuide.Green
        };

        public XStyle CalculatedValueStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = AppRes.PlatformValue(17, 12),
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Hint = AppRes.ColorGuide.Gray5,
            Text_Hint_Disabled = AppRes.ColorGuide.Gray5,
            Text_Hint_Pressed = AppRes.ColorGuide.Gray5,
        };
    }
}
