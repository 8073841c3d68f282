/*
 * MvvmCross view model contract that tracks the start and completion of videos, with separate
 * remote variants.
 */
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core
{
    public interface IVideoTracking : IMvxViewModel
    {
        void TrackVideoStart();
        void TrackVideoCompleted();
        void TrackRemoteVideoStart();
        void TrackRemoteVideoCompleted();
    }
}
