/*
 * A tag for a video list row that adds nothing of its own, passing the text and tag type straight
 * to OverviewTagViewModel.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Video.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Overview
{
    public class VideoListItemTagViewModel : OverviewTagViewModel
    {
        public VideoListItemTagViewModel(string tag, TagType tagType) : base(tag, tagType)
        {
        }
    }
}
