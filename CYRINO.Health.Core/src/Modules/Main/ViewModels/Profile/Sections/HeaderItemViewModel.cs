/*
 * Profile header row that shows the member's name and photo and manages that photo. A tap opens an
 * action list to take a photo, pick one from the library or remove the current one. The capture
 * paths check and request permissions and show the parent's blocking loader while the picker or
 * camera is open. They then pass the file to the edit-photo screen, keep the edited path and
 * delete the temporary file. ImagePath drives the button label, and all photo file work goes
 * through a ProfileEditPhotoModel built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Main.Models;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections
{
    public class HeaderItemViewModel : BaseListItemWithActionViewModel
    {
        /// <summary>
        /// The labels are also the strings the action list returns, so the switch below matches on
        /// these exact values; changing a label changes both the display and the match.
        /// </summary>
        private const string OptionCamera = "Take Photo";
        private const string OptionPhotoLibrary = "Choose From Library";
        private const string OptionDelete = "Remove Current Photo";
        private const string OptionCancel = "Cancel";

        private readonly IAlbevanNavigationService _albevanNavigationService;
        private readonly IToastHelper _toastHelper;
        /// <summary>
        /// The hosting view model, used here only to show and hide the blocking loader around media
        /// capture.
        /// </summary>
        private readonly IBaseViewModel _parentModel;
        /// <summary>
        /// Gives the current photo path, an existence check, deletion and temporary-file cleanup;
        /// it is also handed to the edit screen.
        /// </summary>
        private readonly ProfileEditPhotoModel _editPhotoModel;
        private readonly IAlertDialogService _alertService;

        private string _imagePath;
        private ICommand _showChoosePhotoDialog;

        /// <summary>
        /// The navigation service is passed in, while the toast and alert services are resolved
        /// from the container, so both must be registered before this row is built.
        /// </summary>
        public HeaderItemViewModel(string memberName,
            IMembershipService membershipService,
            IMvxFileStore fileStore, 
            IMvxFileStoreAsync mvxFileStoreAsync,
            IAlbevanNavigationService albevanNavigationService,
            IBaseViewModel parentModel)
        {
            _albevanNavigationService = albevanNavigationService;
            _toastHelper = Mvx.Resolve<IToastHelper>();
            _alertService = Mvx.Resolve<IAlertDialogService>();
            _parentModel = parentModel;
            _editPhotoModel = new ProfileEditPhotoModel(fileStore, mvxFileStoreAsync, membershipService);
            Text = memberName;
            // Assigning through the property rather than the field also sets the button label and
            // raises the change notification.
            ImagePath = _editPhotoModel.GetProfilePhotoPath();
        }

        public string ImagePath
        {
            get
            {
                return _imagePath;
            }

            set
            {
                // Unlike SetProperty, this setter raises the notification and recomputes
                // ButtonText even when the value is unchanged: a null or empty path gives "add
                // photo", and any other path gives "edit photo".
                _imagePath = value;
                ButtonText = !string.IsNullOrEmpty(_imagePath) ? "edit photo" : "add photo";
                RaisePropertyChanged(nameof(ImagePath));
            }
        }

        public ICommand ShowChoosePhotoDialog
        {
            get
            {
                // The command is created on the first read and the same instance is returned
                // afterwards.
                return _showChoosePhotoDialog ??
                    (_showChoosePhotoDialog = new AlbevanAsyncCommand(async () =>
                    {
                        List<AlertActionButton> buttons = new List<AlertActionButton>()
                        {
                            new AlertActionButton(OptionCamera),
                            new AlertActionButton(OptionPhotoLibrary)
                        };

                        // The remove option appears only when a photo exists at the moment the
                        // list is built.
                        if (_editPhotoModel.ProfilePhotoExist)
                        {
                            buttons.Add(new AlertActionButton(OptionDelete, AlertActionButton.ActionStyle.Destructive));
                        }

                        // Cancel always comes last, after the optional destructive remove option.
                        buttons.Add(new AlertActionButton(OptionCancel, AlertActionButton.ActionStyle.Bold));

                        string title = _editPhotoModel.ProfilePhotoExist ? "Change Profile Photo" : "Add Profile Photo";
                        AlertActionList list = new AlertActionList()
                        {
                            Title = title,
                            ActionButtons = buttons
                        };

                        string buttonPressed = await list.Show();
                        // A null result leaves everything unchanged.
                        if (buttonPressed != null)
                        {
                            // Every case returns except a failed delete, which breaks out to the
                            // toast below, so the toast appears only when the deletion reports
                            // false.
                            switch (buttonPressed)
                            {
                                case OptionCancel: return;
                                case OptionCamera: 
                                    await TakePhotoAsync();
                                    return;
                                case OptionPhotoLibrary: 
                                    await PickPhotoAsync();
                                    return;
                                case OptionDelete: 
                                    if (_editPhotoModel.DeleteProfilePhotoFromDiskIfExist())
                                    {
                                        // An empty path switches the button back to "add photo".
                                        ImagePath = string.Empty;
                                        return;
                                    }
                                    break;
                                default:
                                    return;
                            }

                            _toastHelper.ShowMessage("Unable to delete photo. You have to pick a new one to overwrite existing.");
                        }                         
                    }));
            }
        }

        public async Task PickPhotoAsync()
        {
            // Both permissions are checked first, and the system prompt appears only if either one
            // is not granted; it asks for both together, and its results replace both statuses.
            PermissionStatus photosStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
            PermissionStatus storageStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

            if (storageStatus != PermissionStatus.Granted || photosStatus != PermissionStatus.Granted)
            {
                Dictionary<Permission, PermissionStatus> results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Photos, Permission.Storage });
                storageStatus = results[Permission.Storage];
                photosStatus = results[Permission.Photos];
            }

            if (storageStatus == PermissionStatus.Granted && photosStatus == PermissionStatus.Granted)
            {
                PickMediaOptions options = new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Medium,
                    CompressionQuality = 70,
                    SaveMetaData = false
                };

                // The loader is shown while the picker is open and hidden as soon as it returns,
                // before the null check, so a pick that returns no file also clears it.
                this._parentModel.ShowBlockingLoaderWithMessage(true, "Hang on. Your download is in process.");
                // The media file is disposed only after editing and temporary-file cleanup finish.
                using (MediaFile mediaFile = await CrossMedia.Current.PickPhotoAsync(options))
                {
                    this._parentModel.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                    if (mediaFile == null)
                    {
                        return;
                    }

                    EditPhotoViewModel.EditPhotoResult editResult = await NavigateToEditPhotoScreenAsync(mediaFile);
                    // Passes the edited path, which is null when the edit screen returns no
                    // result, and the picked file's own path for cleanup.
                    UpdateImagePath(editResult?.Path, mediaFile.Path);
                }
            }
            else
            {
                // Statuses and names line up by position, with storage first. For example, storage
                // granted and photos denied gives "photo library", and both denied gives "storage
                // and photo library".
                string name = GetPermissionDialogRequestorNames(new[] { storageStatus, photosStatus }, new[] { "storage", "photo library" });
                await ShowGoToSettingsDialog(name);
            }
        }

        /// <summary>
        /// Follows the same flow as PickPhotoAsync, but checks camera instead of photos and takes a
        /// new photo instead of picking one.
        /// </summary>
        public async Task TakePhotoAsync()
        {
            PermissionStatus cameraStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
            PermissionStatus storageStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

            if (cameraStatus != PermissionStatus.Granted || storageStatus != PermissionStatus.Granted)
            {
                Dictionary<Permission, PermissionStatus> results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Camera, Permission.Storage });
                cameraStatus = results[Permission.Camera];
                storageStatus = results[Permission.Storage];
            }

            if (cameraStatus == PermissionStatus.Granted && storageStatus == PermissionStatus.Granted)
            {
                StoreCameraMediaOptions options = new StoreCameraMediaOptions()
                {
                    PhotoSize = PhotoSize.Medium,
                    CompressionQuality = 70,
                    SaveMetaData = false
                };

                this._parentModel.ShowBlockingLoaderWithMessage(true, "Hang on. Your download is in process.");
                using (MediaFile mediaFile = await CrossMedia.Current.TakePhotoAsync(options))
                {
                    this._parentModel.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                    if (mediaFile == null)
                    {
                        return;
                    }

                    EditPhotoViewModel.EditPhotoResult editResult = await NavigateToEditPhotoScreenAsync(mediaFile);
                    UpdateImagePath(editResult?.Path, mediaFile.Path);
                }
            }
            else
            {
                // Example: if only the camera is denied, the dialog asks for access to "camera".
                string name = GetPermissionDialogRequestorNames(new[] { storageStatus, cameraStatus }, new[] { "storage", "camera" });
                await ShowGoToSettingsDialog(name);
            }
        }
        /// <summary>
        /// Zip pairs each status with its name by position and stops at the shorter sequence; the
        /// names of statuses that are not granted are joined with " and ", and all granted gives an
        /// empty string.
        /// </summary>
        private static string GetPermissionDialogRequestorNames(IEnumerable<PermissionStatus> statuses, IEnumerable<string> abreviations)
        {
            IEnumerable<string> deniedPermissionsAbreviations = statuses
                .Zip(abreviations, (status, abbreviation) => new { status, abbreviation })
                .Where(x => x.status != PermissionStatus.Granted)
                .Select(x => x.abbreviation);
            return string.Join(" and ", deniedPermissionsAbreviations);
        }

        /// <summary>
        /// Waits until the edit screen closes and returns its result; the screen also receives the
        /// media file and the shared photo model.
        /// </summary>
        private async Task<EditPhotoViewModel.EditPhotoResult> NavigateToEditPhotoScreenAsync(MediaFile mediaFile)
        {
            EditPhotoViewModel.EditPhotoParams navigationParams = new EditPhotoViewModel.EditPhotoParams(mediaFile, _editPhotoModel);
            EditPhotoViewModel.EditPhotoResult result =
                await this._albevanNavigationService.Navigate<EditPhotoViewModel, EditPhotoViewModel.EditPhotoParams, EditPhotoViewModel.EditPhotoResult>(navigationParams);
            return result;
        }

        /// <summary>
        /// Confirming opens the app's settings page, while cancelling does nothing; either way the
        /// photo flow ends without retrying.
        /// </summary>
        private async Task ShowGoToSettingsDialog(string source)
        {
            bool goToSettings = await this._alertService.ShowConfirmationDialog("Access Needed",
                $"You'll need to give permission for the app to access your {source} in order to add a photo.",
                "Settings", "Cancel");
            if (goToSettings)
            {
                CrossPermissions.Current.OpenAppSettings();
            }
        }

        /// <summary>
        /// Only a non-empty edited path replaces the image, so an edit that returns no path keeps
        /// the old photo; the temporary file is cleaned up in both cases.
        /// </summary>
        private void UpdateImagePath(string path, string temporaryFilePath)
        {
            if (!string.IsNullOrEmpty(path))
            {
                ImagePath = path;
            }

            _editPhotoModel.DeleteTemporaryFilesIfExist(temporaryFilePath);
        }

        public override XStyle TextStyle
        {
            get
            {
                return new XStyle()
                {
                    Font = FontType.RobotoSlab_Light,
                    Size = 34f,
                    LineHeight = 34f,
                    Text = AppRes.ColorGuide.Gray4
                };
            }
        }

        /// <summary>
        /// The header's button is green text with darker pressed and disabled colors, replacing the
        /// base's secondary button style.
        /// </summary>
        public override XStyle ButtonStyle
        {
            get
            {
                return new XStyle()
                {
                    Font = FontType.System_Regular,
                    Size = 12f,
                    LineHeight = 12f,
                    Text = AppRes.ColorGuide.Green,
                    Text_Pressed = AppRes.ColorGuide.GreenDark,
                    Text_Disabled = AppRes.ColorGuide.GreenDark
                };
            }
        }
    }
}
