// The profile rests on the photo kept on disk: one photo per member, its file name in the member state.
using System;
using System.IO;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Main.Models;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Plugins.File;
using Xunit;

namespace Core.Login.Tests
{
    public class ProfilePhotoTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temporary folder as the file store's root, and Dispose
        /// deletes it with its contents.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public async Task ANewPhotoReplacesTheOldOne_RemovingItClearsTheName()
        {
            var store = new MvxFileStore(_folder);
            var state = new DBMemberLocalState();
            var member = Recorder.Of<IMember>();
            // SaveProfilePhotoName writes its first argument into the shared state, and
            // GetMemberState returns that state, so the model reads back the name it saved.
            var members = Recorder.Of<IMembershipService>((m, a) =>
            {
                if (m.Name == nameof(IMembershipService.SaveProfilePhotoName))
                    state.ProfilePhotoName = (string)a[0];
                return m.Name == "get_CurrentMember" ? member : m.Name == nameof(IMembershipService.GetMemberState) ? state : (object)null;
            });
            var model = new ProfileEditPhotoModel(store, store, members);
            // With no photo saved, deleting reports false.
            Assert.False(model.DeleteProfilePhotoFromDiskIfExist());

            var first = await model.SavePhotoAsync(new byte[] { 1 });
            await Task.Delay(5);
            var second = await model.SavePhotoAsync(new byte[] { 2 });
            // The second save removes the first file, and the stored name now gives the new file's
            // path.
            Assert.False(File.Exists(first));
            Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(second));
            Assert.Equal(second, model.GetProfilePhotoPath());

            // Deleting removes the file and clears the stored name, so ProfilePhotoExist turns
            // false.
            Assert.True(model.DeleteProfilePhotoFromDiskIfExist());
            Assert.False(File.Exists(second));
            Assert.False(model.ProfilePhotoExist);
            // A second delete finds nothing and reports false.
            Assert.False(model.DeleteProfilePhotoFromDiskIfExist());
        }
    }
}
