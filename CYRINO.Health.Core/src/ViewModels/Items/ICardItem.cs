/*
 * Clickable card with text, a settable click command and a read-only XStyle.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.ViewModels.Items
{
    public interface ICardItem
    {
        string Text { get; set; }
        ICommand ClickCommand { get; set; }

        XStyle TextStyle { get; }
    }
}
