/*
 * Base for slide-menu items: a display name and style that notify on change, plus a separator
 * colour and two border flags. Those three are plain properties that raise nothing.
 */
using Newtonsoft.Json;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.SlideMenu
{
    public class BaseNavigationItemViewModel : MvxViewModel
    {
        private string _displayName;
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                // SetProperty raises the change event only when the new value differs from the
                // stored one.
                SetProperty(ref _displayName, value);
            }
        }

        private XStyle _style;
        public XStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                SetProperty(ref _style, value);
            }
        }

        /// <summary>
        /// The separator and border settings are auto-properties, so they are meant to be set
        /// before binding.
        /// </summary>
        public XColor SeparatorColor { get; set; }

        public bool IsEnabledTopBorder { get; set; }

        public bool IsEnabledBottomBorder { get; set; }
    }
}
