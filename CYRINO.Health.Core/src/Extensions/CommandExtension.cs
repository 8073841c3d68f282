using System.Windows.Input;

namespace CYRINO.Health.Core.Extensions
{
    public static class CommandExtension
    {
        // run a command if it is not null and if we can execute it
        public static void ExecuteIfPossible(this ICommand command)
        {
            // CanExecute gets the same null parameter that Execute receives.
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }
    }
}
