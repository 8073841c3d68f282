/*
 * Filter parameter for videos that adds a video filter type.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.ViewModels.Interfaces;
using System;

namespace CYRINO.Health.Core.Modules.Video.Services
{
    public interface IVideoParameter: IFilterParameter
    {
        VideoFilterType Type { get; }
    }
}
