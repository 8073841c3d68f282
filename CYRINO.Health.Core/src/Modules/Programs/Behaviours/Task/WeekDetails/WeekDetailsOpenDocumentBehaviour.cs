/*
 * Opens a document task from the week details screen, but only once storage permission is granted;
 * if it is missing, the user is asked for it first. After the default behaviour opens the
 * document, the task's OnOpenTask receives the injected program status data manager. If permission
 * is denied, the method returns quietly without opening anything or touching the task.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenDocumentBehaviour : DefaultOpenDocumentBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsOpenDocumentBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public override async System.Threading.Tasks.Task OpenAsync(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token)
        {
            PermissionStatus status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

            if (status != PermissionStatus.Granted)
            {
                // Photos and storage are requested together, but only the storage result decides
                // whether the document opens.
                var permissionResult = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Photos, Permission.Storage);
                status = permissionResult[Permission.Storage];
            }

            if (status == PermissionStatus.Granted)
            {
                await base.OpenAsync(task, parent, token);
                // This is reached only after the awaited base open completes without throwing.
                task.OnOpenTask(_dataManager);
            }
        }
    }
}
