/*
 * Screen for editing a picked photo. Initialize takes the media file from the navigation parameter
 * and exposes it as ImagePath for the view. SaveToStorage hands the edited bytes to the
 * parameter's photo model and closes with the returned path. CancelCommand closes with a null
 * result, so the caller can tell a cancel from a save.
 */
namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile
{
	using System.Threading.Tasks;
	using System.Windows.Input;

	using CYRINO.Health.Core.Commands;
	using CYRINO.Health.Core.Modules.Main.Models;
	using CYRINO.Health.Core.ViewModels;

	using Plugin.Media.Abstractions;

	public class EditPhotoViewModel : AlbevanViewModelResult<EditPhotoViewModel.EditPhotoParams, EditPhotoViewModel.EditPhotoResult>
	{
		public class EditPhotoParams : AlbevanViewModelParameter
		{
			public MediaFile MediaFile { get; set; }
			public ProfileEditPhotoModel EditPhotoModel { get; set; }

			public EditPhotoParams(MediaFile mediaFile, ProfileEditPhotoModel editPhotoModel)
			{
				this.MediaFile = mediaFile;
				this.EditPhotoModel = editPhotoModel;
			}
		}

		public EditPhotoViewModel()
		{
		}

		private MediaFile _imagePath;

		public MediaFile ImagePath
		{
			get => _imagePath;
			set => SetProperty (ref _imagePath, value);
		}

		public override Task Initialize()
		{
			DisplayTitle = "Edit Photo";
			ImagePath = Parameter.MediaFile;
			return base.Initialize();
		}

		public class EditPhotoResult
		{
			public EditPhotoResult(string path)
			{
				Path = path;
			}

			public string Path { get; set; }
		}

		/// <summary>
		/// A new command instance is created on every read of this property.
		/// </summary>
		public ICommand CancelCommand =>
				new AlbevanAsyncCommand(() => NavigationService.Close<EditPhotoResult>(this, null));

		public async Task SaveToStorage(byte[] bytes)
		{
			var path = await Parameter.EditPhotoModel.SavePhotoAsync(bytes);

			await NavigationService.Close<EditPhotoResult>(this, new EditPhotoResult(path));
		}
	}
}
