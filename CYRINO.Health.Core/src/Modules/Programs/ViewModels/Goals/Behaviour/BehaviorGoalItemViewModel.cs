/*
 * Turns three different goal-set sources, two database rows and one model, into a single task-list
 * item. Each constructor copies the same four values: the set's id, its required flag, its goal
 * text as TaskName, and its reason text. The parameterless constructor leaves them at their
 * defaults.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Extensions;
using System;
using CYRINO.Health.Core.Modules.Programs.Models;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour
{
    public class BehaviorGoalItemViewModel : BaseTaskListItemViewModel
    {
        public BehaviorGoalItemViewModel()
        {
        }

        public BehaviorGoalItemViewModel(DBProgramGoalSet goalSet)
        {
            GoalSetId = goalSet.ProgramGoalSetId;
            IsRequired = goalSet.IsRequired;
            TaskName = goalSet.GoalText;
            ReasonText = goalSet.ReasonText;
        }

        public BehaviorGoalItemViewModel(DBSessionGroupGoalSet goalSet)
        {
            GoalSetId = goalSet.SessionGroupGoalSetId;
            IsRequired = goalSet.IsRequired;
            TaskName = goalSet.GoalText;
            ReasonText = goalSet.ReasonText;
        }

        public BehaviorGoalItemViewModel(SessionGroupGoalSetModel goalSet)
        {
            GoalSetId = goalSet.SessionGroupGoalSetId;
            IsRequired = goalSet.IsRequired;
            TaskName = goalSet.GoalText;
            ReasonText = goalSet.ReasonText;
        }

        public Guid GoalSetId { get; set; }

        /// <summary>
        /// Nullable and copied from the source's IsRequired, so an item built with the
        /// parameterless constructor keeps null rather than false.
        /// </summary>
        public bool? IsRequired { get; set; }

        public string ReasonText { get; set; }

        /// <summary>
        /// Getter-only auto-property with no initializer and no assignment in any constructor, so
        /// it reports false for every instance.
        /// </summary>
        public override bool ImageVisible { get; }
    }
}
