using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.ViewModels.Filters;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters
{
    using Enums = CYRINO.Health.Core.Enums;

    /// <summary>
    /// Filter option row tagged with its VideoFilterType.
    /// </summary>
    public class VideoFilterItemViewModel : FilterItemViewModel
    {
        public VideoFilterItemViewModel(int id, string name, VideoFilterType filterType)
            : base(id, name, name, (int)filterType)
        {
            VideoFilterType = filterType;
            FilterType = (int)VideoFilterType;
        }

        public VideoFilterType VideoFilterType { get; set; }

        /// <summary>
        /// Experience levels sort by SkillLevel enum order instead of by name, but only when the
        /// other item's FilterType equals WorkoutFilter.Category. A name that does not parse as a
        /// SkillLevel is placed after one that does.
        /// </summary>
        public override int Compare(FilterItemViewModel other)
        {
            if (VideoFilterType == VideoFilterType.ExperienceLevel && other.FilterType == (int)Modules.Workouts.Enums.WorkoutFilter.Category)
            {
                SkillLevel skillLevelA;
                if (!Enum.TryParse(Name, out skillLevelA))
                    return 1;

                SkillLevel skillLevelB;
                if (!Enum.TryParse(other.Name, out skillLevelB))
                    return -1;

                return
                    skillLevelA < skillLevelB ? -1 :
                    skillLevelA == skillLevelB ? 0 :
                    1;
            }
            return base.Compare(other);
        }
    }
}
