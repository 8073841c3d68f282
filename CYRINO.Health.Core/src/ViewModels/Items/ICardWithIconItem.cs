/*
 * Card item that adds a title, an icon name and a title style.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.ViewModels.Items
{
    public interface ICardWithIconItem : ICardItem
    {
        string Title { get; set; }
        string IconName { get; set; }
        XStyle TitleStyle { get; }
    }
}
