/*
 * Contract for a root navigation view model with a settable message count and a profile-photo
 * reload from disk.
 */
namespace CYRINO.Health.Core.Interfaces
{
    public interface IRootNavigationViewModel
    {
        int MessageCount
        {
            get; set;
        }

        void UpdateProfilePhotoFromDisk();
    }
}
