/*
 * Three message kinds for the redirect-to-fitness screen: one about a new member app for
 * AccessPlusDual members, and two about access or dual members in the wrong app.
 */
using CYRINO.Health.Core.Localization;
using CYRINO.Health.Core.Enums;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CYRINO.Health.Core.Services;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.GoalService.Dto;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Login.ViewModels.RedirectToFitnessViewModel
{
    public enum MessageType
    {
        AccessPlusDualNewMemberAppAvailable,
        AccessWrongApp,
        DualWrongApp
    }
}
