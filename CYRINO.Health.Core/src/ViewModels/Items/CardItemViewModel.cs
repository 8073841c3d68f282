/*
 * Bindable card list item holding a text, a fixed text style and a replaceable click command. Text
 * and ClickCommand raise change notifications through SetProperty so views update when they are
 * reassigned.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels.Items
{
    public class CardItemViewModel : MvxNotifyPropertyChanged, ICardItem
    {
        private string _text;

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        /// <summary>
        /// Virtual so subclasses can restyle; a new style object is built on every read.
        /// </summary>
        public virtual XStyle TextStyle => new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17,
            LineHeight = 21,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled  = AppRes.ColorGuide.Gray4
        };

        public ICommand ClickCommand
        {
            get => _clickCommand;
            set => SetProperty(ref _clickCommand, value);
        }

        /// <summary>
        /// Defaults to a command that does nothing, so a card bound before a real command is
        /// assigned still has a non-null command to execute.
        /// </summary>
        private ICommand _clickCommand = new AlbevanCommand(() => {});
    }
}
