/*
 * Header for one filter group. It keeps a VideoFilterType and the base class's integer FilterType
 * in step, and shows the enum's display text as its name.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Localization.I18n;
using CYRINO.Health.Core.ViewModels.Filters;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters
{
    public class VideoFilterHeaderViewModel : FilterHeaderViewModel
    {
        public VideoFilterHeaderViewModel(VideoFilterType type)
            : base((int)type)
        {
            VideoFilterType = type;
        }

        VideoFilterType _filterType;

        public VideoFilterType VideoFilterType
        {
            get
            {
                return _filterType;
            }
            set
            {
                _filterType = value;
                // Writing through this setter updates both values, so code that reads the integer
                // FilterType sees the same group.
                FilterType = (int)_filterType;
            }
        }

        public override string Name => Helpers.EnumHelper.Display(this.VideoFilterType);

    }
}
