/*
 * Describes one video-length filter option: lower and upper bounds, a display name and a count of
 * matching videos. As an IVideoParameter it can be listed and matched beside the other option
 * kinds.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models
{
    public class DurationFilterParameter : IVideoParameter
    {
        public DurationFilterParameter()
        {

        }
        public DurationFilterParameter(double minDuration, double maxDuration, string name = "")
        {
            MinLength = minDuration;
            MaxLength = maxDuration;
            // Without an explicit name, the label comes from the lower bound divided by 60. For
            // example, 15 * 60 becomes "15 Minutes".
            Name = string.IsNullOrEmpty(name) ? $"{minDuration / 60} Minutes" : name;
        }

        public VideoFilterType Type => VideoFilterType.Duration;
        public int Id { get; set; }

        public int FilterType => (int)Type;
        public string Name { get; set; }

        public string SelectedName { get { return this.Name; } }

        public string Description { get; set; }

        public double MinLength { get; set; }
        public double MaxLength { get; set; }

        public int Count { get; set; }

    }
}
