/*
 * Bindable list item with one line of text whose style and background come from the shared style
 * guide. Subclasses can override either style.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels.ListItems
{
    public class SingleLineItemViewModel : MvxNotifyPropertyChanged
    {
        private string _text;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        public virtual XStyle TextStyle => AppRes.StyleGuide.SingleLineTextItemStyle;
        public virtual XStyle BackgroundStyle => AppRes.StyleGuide.SingleLineLayoutItemStyle;
    }
}
