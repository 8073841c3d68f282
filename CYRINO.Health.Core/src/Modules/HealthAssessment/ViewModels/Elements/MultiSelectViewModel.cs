/*
 * A check-box item in a health-assessment step. Tapping it through ChooseItem flips Selected, and
 * the owning step's SetNextState is then called so it can react to the new answer. Selected also
 * drives IsValueSet and the icon returned by ImagePath. Each change raises notifications for
 * Selected, Style and ImagePath so bound views redraw. SetDefault clears the selection without
 * calling the parent step.
 */
using Newtonsoft.Json;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements
{
    public class MultiSelectViewModel: BaseHAItem
    {
        /// <summary>
        /// The step this item belongs to. It is told after every toggle and is held strongly for
        /// the item's lifetime.
        /// </summary>
        private readonly StepHealthAssessmentViewModel _parent;

        public MultiSelectViewModel(StepHealthAssessmentViewModel parent)
        {
            _parent = parent;
        }

        public XStyle StyleSingleItem { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray12,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17f
        };

        public XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17f
        };

        public XStyle StyleSingleLabel { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Gray12,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17f,
            LineHeight = 21f
        };

        /// <summary>
        /// An item counts as answered only while it is checked, so an unchecked item reports no
        /// value.
        /// </summary>
        public override bool IsValueSet => Selected;

        protected bool _selected;

        public virtual bool Selected
        {
            get => _selected;

            // Style and ImagePath are computed from Selected, so their change events are raised
            // here as well, or views bound to them would keep showing the old state.
            set
            {
                _selected = value;
                RaisePropertyChanged(() => Selected);
                RaisePropertyChanged(() => Style);
                RaisePropertyChanged(() => ImagePath);
            }
        }

        public override string ImagePath
        {
            // Picks the icon from the selection and the platform. Android uses the checkbox icon
            // names and every other platform uses the multi icon names, so a checked item on
            // Android gets "icon_checkbox_filled".
            get
            {
                if (Selected)
                {
                    return AppRes.Platform != PlatformType.Android ? "icon_multi_checked" : "icon_checkbox_filled";
                }
                return AppRes.Platform != PlatformType.Android ? "icon_multi_unchecked" : "icon_checkbox_empty";
            }
        }

        /// <summary>
        /// The same single-item style is returned whether or not the item is selected. The base
        /// Style property is therefore not used for this item.
        /// </summary>
        public override XStyle Style
        {
            get
            {
                return StyleSingleItem;
            }
        }

        private AlbevanCommand _chooseItem;

        [JsonIgnore]
        public override ICommand ChooseItem
        {
            get
            {
                // The command is created on first read and then reused. The parent is called after
                // Selected has changed, so it sees the new value.
                _chooseItem = _chooseItem ?? new AlbevanCommand(() =>
                {
                    Selected = !Selected;
                    _parent.SetNextState();
                    RaisePropertyChanged(() => ImagePath);
                });
                return _chooseItem;
            }
        }

        /// <summary>
        /// Goes through the Selected setter, so change notifications still fire, but the parent
        /// step is not told.
        /// </summary>
        public override void SetDefault()
        {
            Selected = false;
        }
    }
}
