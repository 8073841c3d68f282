/*
 * Turns a session group into a flat list of row view models and opens tapped tasks.
 * GetTasksForSessionGroup walks the sessions in their OrderBy order and can add a header row for
 * each named session. It filters each session's content and asks the subclass's TaskFactory to
 * build one row per content item. A single running position counter is shared by headers and
 * tasks. OpenTaskAsync checks connectivity and then dispatches to either the task's asynchronous
 * or its synchronous open behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Mobile.Util;
using Plugin.Connectivity;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
    public abstract class BaseTaskManager : IBaseTaskManager
    {
        /// <summary>
        /// Supplied by each subclass; it decides which row type is built for each piece of session
        /// content.
        /// </summary>
        protected abstract ITaskFactory TaskFactory { get; }

        protected List<BaseListItemElementViewModel> GetTasksForSessionGroup(IProgramStatusDataManager statusManager,
            SessionGroupModel sessiongGroup, bool includeSessionHeader = true, Func<SessionContentModel, bool> filter = null)
        {
            List<BaseListItemElementViewModel> items = new List<BaseListItemElementViewModel>();

            var sessions = sessiongGroup.Sessions.OrderBy(x => x.OrderBy);
            // Shared across headers and tasks. Example: session "A" with two contents, then an
            // unnamed session with one content, gives header 0 and tasks 1 and 2. The unnamed
            // session's header call still consumes 3 but returns null, so its task gets 4.
            int position = 0;

            sessions.ForEach(session =>
            {
                if (includeSessionHeader)
                {
                    var header = GetHeaderForSession(session.Name, position++);
                    if (header != null)
                        items.Add(header);
                }

                var sessionContentsToUse = GetFilteredContentsForSession(session, filter);
                // If the factory throws, ToList stops and the whole session adds no rows.
                // Positions already used by that session are not given back.
                try
                {
                    var itemsFromContents = sessionContentsToUse
                        .Select(content => TaskFactory.Create(statusManager, content, position++))
                        .ToList();

                    items.AddRange(itemsFromContents);
                }
                catch (NotSupportedException)
                {
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.TraceMessage());
                }
            });

            return items;
        }

        private List<SessionContentModel> GetFilteredContentsForSession(SessionModel session, Func<SessionContentModel, bool> filter = null)
        {
            // Without a filter, all content is copied into a new list.
            return filter == null
                ? session.SessionContent.Select(x => x).ToList()
                : session.SessionContent.Where(filter).ToList();
        }

        private TaskListItemHeaderViewModel GetHeaderForSession(string name, int position)
        {
            // A null or empty name yields no header row.
            if (string.IsNullOrEmpty(name))
                return null;

            return new TaskListItemHeaderViewModel(name, position);
        }

        /// <summary>
        /// Tasks open only while connected; offline, the parent must be an IBaseAlbevanViewModel
        /// for the alert cast to succeed.
        /// </summary>
        public async Task OpenTaskAsync(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await OpenTaskAsyncImpl(task, parent, token);
            }
            else
            {
                await parent.AlertDialogService.ShowAlert(AlertDialogType.InternetFailure);
            }
        }

        private async Task OpenTaskAsyncImpl(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token)
        {
            // Only the asynchronous behaviour receives the cancellation token; the synchronous
            // Open ignores it.
            if (task.OpenBehaviour is IAsyncTaskOpenBehaviour asyncOpenBehaviour)
            {
                await asyncOpenBehaviour.OpenAsync(task, parent, token);
            }
            else
            {
                task.OpenBehaviour.Open(task, parent);
            }
        }

        /// <summary>
        /// Returns true when the element is not a task, and in that case the out value is null.
        /// </summary>
        public bool IsNotTask(BaseListItemElementViewModel element, out BaseTaskListItemViewModel task)
        {
            task = element as BaseTaskListItemViewModel;
            return task == null;
        }
    }
}
