using System.Windows.Input;

namespace CYRINO.Health
{
    /// <summary>
    /// Execute and CanExecute without a parameter, for commands that take none. In the
    /// CYRINO.Health namespace so every CYRINO.Health.* file sees them without a using.
    /// </summary>
    public static class CommandExtensions
    {
        public static void Execute(this ICommand command)
        {
            command.Execute(null);
        }

        public static bool CanExecute(this ICommand command)
        {
            return command.CanExecute(null);
        }
    }
}
