/*
 * A filter option shown as a toggle that reports each real change of Selected to the callback
 * given at construction, then notifies bindings.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.ViewModels.Filters
{
    public class FilterSwitchItem : FilterItemViewModel
    {
        protected bool _selected;

        /// <summary>
        /// Uses the parameterless base constructor, so Id, Name and FilterType have to be set
        /// separately.
        /// </summary>
        public FilterSwitchItem(System.Action<bool> changeAction)
        {
            _changeAction = changeAction;
        }

        private readonly System.Action<bool> _changeAction;

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Setting the current value again neither calls the callback nor raises a
                // notification; when the value does change, the callback runs before the
                // notification.
                if (value != _selected)
                {
                    _selected = value;
                    _changeAction?.Invoke(_selected);
                    RaisePropertyChanged(()=> Selected);
                }
            }
        }
        

        /// <summary>
        /// A new style object is built on every read.
        /// </summary>
        public XStyle LabelStyle => new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.White,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17f,
            LetterSpacing = -0.1f
        };

        public virtual XColor SwitchOnTintColor => AppRes.ColorGuide.Green;
        public XColor DividerColor => AppRes.ColorGuide.Gray10;
        public XColor BackgroundColor => AppRes.ColorGuide.White;
        public XStyle BackgroundStyle => AppRes.StyleGuide.SingleLineLayoutItemStyle;
    
        public XColor ScreenBackgroundColor => AppRes.ColorGuide.Gray12;
    
    }
}
