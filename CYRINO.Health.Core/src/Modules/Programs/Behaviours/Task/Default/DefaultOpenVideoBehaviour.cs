/*
 * Plays a task's video depending on the platform. On Android it navigates to the daily task video
 * web screen with the content URI and name. On every other platform it hands the URI to the native
 * player opener from the constructor, tagged with the program task screen name.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenVideoBehaviour : ITaskOpenBehaviour
    {
        private readonly INativeVideoPlayerOpener _playerOpener;

        public DefaultOpenVideoBehaviour(INativeVideoPlayerOpener playerOpener)
        {
            this._playerOpener = playerOpener;
        }

        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            // The choice depends only on AppRes.Platform. The native opener is stored on every
            // platform but is used only outside Android.
            if (AppRes.Platform == PlatformType.Android)
            {
                parent.NavigationService.Navigate<DailyTaskVideoViewModel, BaseWebViewModelParameters>(new BaseWebViewModelParameters(task.ContentUri, task.ContentName));
            }
            else
            {
                _playerOpener.Open(task.ContentUri, false, ScreenName.ProgramTask);
            }
        }
    }
}
