/*
 * Declares a settable ICommand, CardCommand, that implementers expose for a card.
 */
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.Interfaces
{
    public interface ISelectCommand
    {
        ICommand CardCommand { get; set; }
    }
}
