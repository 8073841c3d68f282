/*
 * Lets the user crop a photo and hand it to EditPhotoViewModel. The crop button takes the cropped
 * bitmap, compresses it to JPEG and passes the bytes to SaveToStorage. The toolbar Home button
 * runs CancelCommand instead of the base back handling.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Profile
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, 
              Theme = "@style/Theme.CybeTix.Transparent",
              NoHistory = false)]
    [MvxViewFor(typeof(EditPhotoViewModel))]
    public class ProfileEditPhotoView : BaseAlbevanActivity<EditPhotoViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The base SetContentView sets Toolbar from this layout, so the layout must contain
            // the toolbar id before the title colour is set.
            SetContentView(Resource.Layout.main_edit_profile_photo);
            Toolbar.SetTitleTextColor(Color.White.ToArgb());
            var btnCrop = FindViewById<CustomUI.Controls.TextView.TextViewX>(Resource.Id.btnCrop);
            var image = FindViewById<CustomUI.Controls.ImageView.ScalingImageView>(Resource.Id.image);

            btnCrop.Click += async (sender, args) =>
            {
                // The bitmap is disposed only after the awaited save finishes, so it stays valid
                // while it is compressed and stored.
                using (var img = image.GetCroppedBitmap())
                {
                    await ExportBitmapAsPngAsync(img);
                    ViewHelper.Release(img);
                }
            };

        }

        private async Task ExportBitmapAsPngAsync(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                // The quality is 80 on a 0 to 100 scale. The bytes are copied out with ToArray
                // before the stream is disposed.
                await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 80, stream);

                await ViewModel.SaveToStorage(stream.ToArray());
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                ViewModel.CancelCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);                    
        }
    }
}
