/*
 * The chip shown for a chosen filter. It wraps the FilterItemViewModel it came from, taking its
 * label from SelectedName and its identity and FilterType from the wrapped item. As a result, a
 * chip equals its source item under FilterItemBase.Equals, which is how CustomFilterViewModel
 * matches chips against list rows. Tapping the chip runs the action given at construction, passing
 * the chip itself. Enabled switches the layout and text styles between a green pair and a gray
 * pair.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.ViewModels.Filters
{
    public class SelectedFilterViewModel : FilterItemBase
    {
        private Action<SelectedFilterViewModel> _selectedAction;

        private FilterItemViewModel _filter;

        /// <summary>
        /// filter must not be null, since its SelectedName is read at once and GetUniqName and
        /// FilterType are read from it.
        /// </summary>
        public SelectedFilterViewModel(FilterItemViewModel filter, Action<SelectedFilterViewModel> selectedAction)
        {
            _selectedAction = selectedAction;
            // The label is copied once, so later changes to the item's SelectedName do not reach
            // the chip.
            Name = filter.SelectedName;
            _filter = filter;
        }

        public FilterItemViewModel Filter => _filter;

        /// <summary>
        /// Only the getter is overridden, so assigning FilterType still goes to the base property,
        /// while reads always come from the wrapped item.
        /// </summary>
        public override int FilterType => Filter.FilterType;


        /// <summary>
        /// These style initializers run once for each chip instance.
        /// </summary>
        public virtual XStyle ButtonLabelWhiteStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14f
        };


        public virtual XStyle DisabledLayoutStyle { get; } = new XStyle()
        {
            Background = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.Gray10,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            BorderRadius  = 4
        };

        public virtual XStyle EnabledLayoutStyle { get; } = new XStyle()
        {
            Background = AppRes.ColorGuide.Green,
            Background_Disabled = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            BorderRadius  = 4
        };

        public virtual XStyle DisabledTextStyle { get; } = new XStyle()
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12f,
            LetterSpacing = 0.4f

        };

        public virtual XStyle EnabledTextStyle { get; } = new XStyle()
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 12f,
            LetterSpacing = 0.4f
        };

        private bool _enabled = true;
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                RaisePropertyChanged(() => Enabled);
                // LayoutStyle and TextStyle are derived from Enabled, so they are re-notified
                // along with it.
                RaisePropertyChanged(() => LayoutStyle);
                RaisePropertyChanged(() => TextStyle);
            }
        }

        /// <summary>
        /// A new command is built on every read; assigning SelectCommand does not change what this
        /// getter returns.
        /// </summary>
        public override ICommand SelectCommand
        {
            get
            {
                return new AlbevanCommand(() =>
                {
                    _selectedAction?.Invoke(this);
                });
            }
        }

        public string Name { get; set; }

        /// <summary>
        /// Delegating to the wrapped item gives the chip the same identity as the row it came from.
        /// </summary>
        public override string GetUniqName()
        {
            return _filter.GetUniqName();
        }

        public XStyle LayoutStyle
        {
            get { return !Enabled ? DisabledLayoutStyle : EnabledLayoutStyle; }
        }

        public XStyle TextStyle
        {
            get { return !Enabled ? DisabledTextStyle : EnabledTextStyle; }
        }
    }
}
