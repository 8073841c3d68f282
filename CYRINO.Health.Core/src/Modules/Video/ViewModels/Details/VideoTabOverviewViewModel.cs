/*
 * Backs the overview tab of a video's details. UpdateModel copies the title, length, skill level,
 * description and two tags from a DBVideo, falling back to defaults when the video or a field is
 * null. It then raises change notifications for every property so bound views refresh. SubTitle is
 * computed on each read from Duration and SkillLevel, so it needs no setter of its own.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Modules.Video.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Details
{
    public class VideoTabOverviewViewModel : AlbevanViewModel
    {
        #region Styles

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Size = 21,
            Font = FontType.RobotoSlab_Light
        };

        public XStyle SubTitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Size = 12,
            Font = FontType.System_Regular
        };

        public XStyle DescriptionStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Size = 14,
            Font = FontType.System_Regular
        };

        public XColor Background { get; } = AppRes.ColorGuide.White;

        #endregion

        public VideoTabOverviewViewModel()
        {
            DisplayTitle = "Overview";
        }
        public void UpdateModel(DBVideo video)
        {
            // A null video or title leaves Title null; otherwise surrounding whitespace is
            // trimmed.
            Title = video?.Title?.Trim();
            // A missing length becomes 0, which SubTitle shows as "0 min".
            Duration = video?.LengthInSec ?? 0;
            SkillLevel = video?.SkillLevel ?? SkillLevel.None;
            // Both tags are created even when Category or Instructor is null, so Tags has exactly
            // two entries after every update.
            Tags = new List<OverviewTagViewModel>
            {
                new OverviewTagViewModel(video?.Category, TagType.Category),
                new OverviewTagViewModel(video?.Instructor, TagType.Instructor)
            };
            Description = video?.Description;

            // Required because these properties use plain setters that notify nothing on their
            // own.
            RaiseAllPropertiesChanged();
        }


        public string Title { get; set; }

        public double Duration { get; set; }

        public SkillLevel SkillLevel { get; set; }

        public List<OverviewTagViewModel> Tags { get; set; }

        public string Description { get; set; }

        public string SubTitle
        {
            get
            {
                // SkillLevel.None adds no suffix; any other value appends " - " and the enum
                // member's name.
                string level = SkillLevel == SkillLevel.None ? "" : $" - {SkillLevel}";
                // Rounds down to whole minutes. For example, a Duration of 150 gives
                // Math.Floor(2.5) = 2, so with no level the result is "2 min".
                return $"{Math.Floor(Duration / 60)} min{level}";
            }
        }

        public string ImageDuration => "icon_clock_small";
    }
}
