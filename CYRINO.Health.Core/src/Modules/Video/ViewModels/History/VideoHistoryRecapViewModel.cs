/*
 * Reuses the video recap screen unchanged for history entries, only marking Training as its
 * bottom-navigation tab and forwarding the database service to the base.
 */
using CYRINO.Health.Core;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.ViewModels.Rate;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.History
{
    [BottomNavigation(TabBarType.Training)]
    public class VideoHistoryRecapViewModel : VideoRecapViewModel
    {
        public VideoHistoryRecapViewModel(IVideoDBService videoDbService) : base(videoDbService)
        {
        }
    }
}
