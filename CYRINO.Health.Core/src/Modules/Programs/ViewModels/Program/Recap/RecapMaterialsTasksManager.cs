/*
 * Builds the flat row list for the recap materials tab. Each session group adds a header row
 * followed by its tasks. The tasks are limited to the allowed content types and created through
 * RecapMaterialsTaskFactory.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Factories;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap
{
    public class RecapMaterialsTasksManager : BaseTaskManager, IRecapMaterialsTaksManager
    {
        /// <summary>
        /// Text, Image, Html, Audio and Survey items are left out of the materials list, even
        /// though the factory can build rows for them.
        /// </summary>
        private readonly List<ContentType> _allowedContentTypes = new List<ContentType>
        {
            ContentType.Document,
            ContentType.Video,
            ContentType.Faq,
            ContentType.Workout,
            ContentType.Exercise,
            ContentType.WebUrl,
            ContentType.GroupFitnessVideo
        };

        protected override ITaskFactory TaskFactory { get; } = new RecapMaterialsTaskFactory();

        public List<BaseListItemElementViewModel> GetAllTasks(IProgramStatusDataManager statusManager,
            List<SessionGroupModel> groups)
        {
            var items = new List<BaseListItemElementViewModel>();

            foreach (var sessionGroupModel in groups)
            {
                // Empty parts are dropped before joining. For example, Name "Week 1" with Theme
                // "Balance" gives "Week 1 - Balance", and an empty Theme gives just "Week 1".
                var groupName = string.Join(" - ", new[] {sessionGroupModel.Name, sessionGroupModel.Theme}
                    .Where(s => !string.IsNullOrEmpty(s)));

                // The header is added even when the group then yields no tasks.
                var group = new Tabs.Materials.Items.ProgramMaterialsListItemHeaderViewModel(groupName);
                items.Add(group);
                var contents = GetTasksForSessionGroup(statusManager, sessionGroupModel, false, x =>
                    _allowedContentTypes.Contains(x.ContentType));
                items.AddRange(contents);
            }

            return items;
        }
    }
}
