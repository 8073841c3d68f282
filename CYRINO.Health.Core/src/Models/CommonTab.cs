/*
 * View model for one tab button, holding its label, its selected and enabled flags and its style.
 * Setting Selected raises change notifications for both Selected and Style, so bound views
 * restyle. A custom style passed to the constructor overrides both built-in styles. Taps go
 * through ChangeTabClickCommand, which forwards to ChangeTab only while Enabled is true.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Models
{
    public class CommonTab : MvxViewModel
    {
        /// <summary>
        /// Unselected look: transparent background in every state, with gray text that turns green
        /// when pressed.
        /// </summary>
        public XStyle StyleDefault { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed =  AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Gray5,

            BorderColor = AppRes.ColorGuide.Transparent,

            Font = FontType.RobotoSlab_Regular,
            Size = 14f
        };

        /// <summary>
        /// Selected look: green text in every state, plus a Gray10 border.
        /// </summary>
        public XStyle StyleSelected { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Text = AppRes.ColorGuide.Green,
            Text_Pressed =  AppRes.ColorGuide.Green,
            Text_Disabled =  AppRes.ColorGuide.Green,

            BorderColor = AppRes.ColorGuide.Gray10,

            Font = FontType.RobotoSlab_Regular,
            Size = 14f
        };

        /// <summary>
        /// When this is non-null it replaces both built-in styles, so toggling Selected no longer
        /// changes the appearance.
        /// </summary>
        private readonly XStyle _customStyle;

        public CommonTab(string tabName, ICommand changeTab, bool selected = false, XStyle style = null)
        {
            TabName = tabName;
            ChangeTab = changeTab;
            Selected = selected;
            Enabled = true;
            _customStyle = style;
        }

        public string TabName { get; set; }

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                RaisePropertyChanged(() => Selected);
                // Style is computed from Selected, so it must be announced here as well, or
                // bindings would keep the old style.
                RaisePropertyChanged(() => Style);
            }
        }

		public XStyle Style => _customStyle ?? (Selected ? StyleSelected : StyleDefault);

        public bool Enabled { get; set; }

        public ICommand ChangeTab { get; set; }

        private AlbevanCommand _changeTabClickCommand;
        public ICommand ChangeTabClickCommand
        {
            get
            {
                // The command is created on first access and then reused, so every binding gets
                // the same instance.
                _changeTabClickCommand = _changeTabClickCommand ?? new AlbevanCommand(() =>
                {
                    // Enabled is read at tap time, so changing it takes effect without recreating
                    // the command.
                    if (Enabled)
                        ChangeTab.Execute(null);
                });

                return _changeTabClickCommand;
            }
        }
    }
}
