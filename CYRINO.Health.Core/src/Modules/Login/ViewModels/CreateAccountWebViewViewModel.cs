/*
 * Adds nothing to BaseWebViewModel; it gives the create-account web flow its own navigation target
 * that takes BaseWebViewModelParameters.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Core.Services;

namespace CYRINO.Health.Core.Modules.Login.ViewModels
{
    public class CreateAccountWebViewViewModel : BaseWebViewModel<BaseWebViewModelParameters>
    {
        public CreateAccountWebViewViewModel()
        {
        }
    }
}
