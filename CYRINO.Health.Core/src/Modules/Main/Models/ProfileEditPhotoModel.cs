/*
 * Manages the current member's profile photo on local storage. Files live in a Profile folder
 * under the file store's native path, and the member state keeps only the file name. Saving
 * removes the previous photo, writes the new bytes under a timestamped name and records that name.
 * Deleting removes the file and clears the stored name. Every operation rebuilds the path from the
 * folder and the saved name, so each one needs a member from the membership service.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using System.Runtime.InteropServices;
using CYRINO.Health.Core.Extensions;
using MvvmCross.Platform.IoC;
using Plugin.Permissions.Abstractions;
using Plugin.Media.Abstractions;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Main.Models
{
    public class ProfileEditPhotoModel
    {
        public const string TakenPhotoFileName = "photo_profile";
        private const string ExtraFolderName = "Profile";
        private const string FileExtension = "jpg";

        private readonly IMvxFileStore _fileStore;
        private readonly IMvxFileStoreAsync _mvxFileStoreAsync;
        private readonly IMembershipService _membershipService;

        public ProfileEditPhotoModel(IMvxFileStore fileStore, 
                                    IMvxFileStoreAsync mvxFileStoreAsync,
                                    IMembershipService membershipService)
        {
            _fileStore = fileStore;
            _mvxFileStoreAsync = mvxFileStoreAsync;
            _membershipService = membershipService;
        }

        public IMember CurrentMember
        {
            get
            {
                // The null-conditional access makes a missing membership service read the same as
                // no signed-in member.
                return _membershipService?.CurrentMember;
            }
        }

        public bool DeleteProfilePhotoFromDiskIfExist()
        {
            if (CurrentMember == null)
            {
                Logger.Warn($"{nameof(CurrentMember)} is null. " +
                    $"Unable to perform method {nameof(DeleteProfilePhotoFromDiskIfExist)}.");
                return false;
            }

            string filePath = GetProfilePhotoPath();
            // Returns false without touching the stored name when no name is recorded or the file
            // is not on disk.
            if (filePath != null && _fileStore.Exists(filePath))
            {
                _fileStore.DeleteFile(filePath);
            }
            else
            {
                return false;
            }

            // The name is cleared only after the file was deleted, so a later GetProfilePhotoPath
            // returns null.
            _membershipService.SaveProfilePhotoName(string.Empty, CurrentMember.PartyId);
            return true;
        }

        /// <summary>
        /// Exceptions, including the one for a missing member, are logged instead of thrown. The
        /// result is empty when failure happens before the path is built; otherwise the path is
        /// returned even if writing or saving the name failed.
        /// </summary>
        public async Task<string> SavePhotoAsync(byte[] bytes)
        {
            string newFilePath = string.Empty;
            try
            {
                if (CurrentMember == null){
                    throw new InvalidOperationException($"{nameof(CurrentMember)} is null");
                }

                // Removes the old photo first; its false result when there is no photo is ignored.
                DeleteProfilePhotoFromDiskIfExist();

                string directory = _fileStore.NativePath(ExtraFolderName);
                // Tick-based names give each save a distinct file name, for example
                // photo_profile_<ticks>.jpg.
                string newFileName = $"{TakenPhotoFileName}_{DateTime.Now.Ticks}.{FileExtension}";
                _fileStore.EnsureFolderExists(directory);
                newFilePath = _fileStore.PathCombine(directory, newFileName);
                // ConfigureAwait(false) lets the rest of the method, including saving the name,
                // continue off the calling context.
                await _mvxFileStoreAsync.WriteFileAsync(newFilePath, bytes).ConfigureAwait(false);

                _membershipService.SaveProfilePhotoName(newFileName, CurrentMember.PartyId);

            }
            catch (Exception ex)
            {
                Logger.Error(
                    ex.TraceMessage($"Unable to {nameof(SavePhotoAsync)}", nameof(SavePhotoAsync)));
            }

            return newFilePath;
        }

        public string GetProfilePhotoPath()
        {
            if (CurrentMember == null)
            {
                // The logged method name here refers to DeleteProfilePhotoFromDiskIfExist, so this
                // warning from GetProfilePhotoPath reads like that method's warning in the logs.
                Logger.Warn($"{nameof(CurrentMember)} is null. " +
                    $"Unable to perform method {nameof(DeleteProfilePhotoFromDiskIfExist)}.");
                return null;
            }

            string directory = _fileStore.NativePath(ExtraFolderName);
            // The name comes from the member state for this party id; a null or empty name means
            // no photo is recorded.
            string fileName = _membershipService.GetMemberState(CurrentMember.PartyId).ProfilePhotoName;

            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            return _fileStore.PathCombine(directory, fileName);
        }

        public bool ProfilePhotoExist
        {
            get
            {
                // True whenever a name is recorded; the file's presence on disk is not checked.
                return !string.IsNullOrEmpty(GetProfilePhotoPath());
            }
        }

        /// <summary>
        /// Removes a file at any given path if present, such as a temporary capture. Failures are
        /// logged at debug level and swallowed.
        /// </summary>
        public void DeleteTemporaryFilesIfExist(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && (_fileStore.Exists(path)))
                {
                    _fileStore.DeleteFile(path);
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.TraceMessage());
            }
        } 
    }
}
