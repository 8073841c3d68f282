/*
 * Extension methods that link a view model's blocking loader flag to its loading message and to
 * whether its commands can run.
 */
using System;

namespace CYRINO.Health.Core.ViewModels
{
    public static class AlbevanViewModelBlockingLoaderExtension
    {
        public static void ShowBlockingLoaderWithMessage(this IBaseAlbevanViewModel viewModel, bool isLoading, string message = "Hang on. Your download is in process.") {
            // The message is assigned before the flag, so its text is already set when the loader
            // turns on.
            viewModel.LoadingMessage = message;
            viewModel.ShowBlockingLoader = isLoading;
        }

        public static Func<bool> CanExecuteCommand(this IBaseAlbevanViewModel viewModel)
        {
            // The lambda reads the flag on every call, so command availability follows the
            // loader's current state.
            return () => !viewModel.ShowBlockingLoader;
        }
        
    }
}
