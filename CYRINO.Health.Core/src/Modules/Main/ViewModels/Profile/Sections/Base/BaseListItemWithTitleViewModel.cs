/*
 * Adds a change-notifying title to action rows and sets default styles: a serif title, a
 * system-font body text and the style guide's secondary button style.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base
{
 public  abstract class BaseListItemWithTitleViewModel : BaseListItemWithActionViewModel
    {
        private string _title;

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                SetProperty(ref _title, value);
            }
        }

        /// <summary>
        /// Virtual so goal rows can restyle the title; each read builds a new XStyle, so callers
        /// get a fresh object every time.
        /// </summary>
        public virtual XStyle TitleStyle
        {
            get
            {
                return new XStyle()
                {
                    Font = FontType.RobotoSlab_Regular,
                    Size = 21f,
                    LineHeight = 26f,
                    Text = AppRes.ColorGuide.Gray4
                };
            }
        }

        /// <summary>
        /// Fills in the abstract text style from the root row; subclasses such as the goal and
        /// assessment rows override it again.
        /// </summary>
        public override XStyle TextStyle
        {
            get
            {
                return new XStyle()
                {
                    Font = FontType.System_Regular,
                    Size = 17f,
                    LineHeight = 21f,
                    Text = AppRes.ColorGuide.Gray5
                };
            }
        }

        public override XStyle ButtonStyle
        {
            get
            {
                return AppRes.StyleGuide.SecondaryButtonStyle;
            }
        }
    }
}
