/*
 * Card item that adds a title and an icon name on top of the text and click command of
 * CardItemViewModel. Both new properties notify bound views through SetProperty when assigned.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.ViewModels.Items
{
    public class CardWithIconItemViewModel : CardItemViewModel, ICardWithIconItem
    {
        private string _title;

        private string _iconName;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string IconName
        {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }

        /// <summary>
        /// Green 12-point title style, rebuilt on every read; virtual so subclasses can override
        /// it.
        /// </summary>
        public virtual XStyle TitleStyle => new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
        };
    }
}
