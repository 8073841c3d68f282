/*
 * Maps a session content record to a read-only task list item whose open behaviour matches the
 * content's type. Every supported type gets the same item class, a TaskListItemReadOnlyViewModel,
 * with the caller's position, so only the attached OpenBehaviour differs. The read-only task
 * manager uses this factory; content types without a case are rejected with an exception.
 */
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.ProgramService.Dto;
using MvvmCross.Platform;
using System;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Factories
{
    public class WeekDetailsReadOnlyTaskFactory : ITaskFactory
    {
        /// <summary>
        /// The status manager is read only in the Survey case, and position is copied unchanged.
        /// For example, Survey content at position 3 yields an item at position 3 whose behaviour
        /// holds statusManager.UserProgramStatusId.
        /// </summary>
        public BaseTaskListItemViewModel Create(IProgramStatusDataManager statusManager, ISessionContentModel content, int position)
        {
            switch (content.ContentType)
            {
                case ContentType.Text:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenTextBehaviour(), Position = position };
                case ContentType.Image:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenImageBehaviour(), Position = position };
                case ContentType.Html:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenHtmlBehaviour(), Position = position };
                case ContentType.Video:
                    // The native video opener is resolved from the MvvmCross container on each
                    // call, so it must be registered before a video item is built.
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenVideoBehaviour(Mvx.Resolve<INativeVideoPlayerOpener>()), Position = position };
                case ContentType.Audio:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenAudioBehaviour(), Position = position };
                case ContentType.Document:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenDocumentBehaviour(), Position = position };
                case ContentType.Survey:
                    // Survey items need the user's program status id at build time; the other
                    // behaviours here take no arguments from the status manager.
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenSurveyBehaviour(statusManager.UserProgramStatusId), Position = position };
                case ContentType.Faq:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenFaqBehaviour(), Position = position };
                case ContentType.WebUrl:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenWebUrlBehaviour(), Position = position };
                case ContentType.VideoFilter:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenVideoFilterBehaviour(), Position = position };
                case ContentType.Run:
                    // Run content still appears in the list, but opening it does nothing.
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DoNothingBehaviour(), Position = position };
                case ContentType.Recipe:
                    return new TaskListItemReadOnlyViewModel(content) { OpenBehaviour = new DefaultOpenRecipeBehaviour(), Position = position };
                // Any content type without a case throws, so a new ContentType value must get a
                // case here before it can be listed.
                default:
                    throw new NotSupportedException($"Wrong content type {content.ContentType}");
            }
        }
    }
}
