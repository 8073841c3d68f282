/*
 * Describes one experience-level filter option, built from a filter row's name. It reports
 * VideoFilterType.ExperienceLevel so it can be matched with the other IVideoParameter options.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models
{
    public class ExperienceFilterParameter : IVideoParameter
    {
        public ExperienceFilterParameter()
        {
        }

        public ExperienceFilterParameter(FilterItemViewModel filter)
        {
            Name = filter.Name;
            // The Id is the name's hash code, so equal names give equal ids within a run. The
            // filter and its Name must not be null, or this line throws.
            Id = Name.GetHashCode();
        }

        public VideoFilterType Type => VideoFilterType.ExperienceLevel;
        public int Id { get; set; }

        public int FilterType => (int)Type;
        public string Name { get; set; }

        public string SelectedName { get { return this.Name; } }

        public int Count { get; set; }
    }
}
