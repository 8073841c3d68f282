/*
 * Checks the rating request's launch counting through RequestRatingServiceAndroidMock, whose
 * current build follows QASettings.MockAppCurrentBuild. Each test points Host.DataFolder at its
 * own temp folder and resets the IoC container before building the service, so each run starts
 * with its own storage. Dispose removes the folder afterwards.
 */
using System;
using System.IO;
using Android.Runtime;
using CYRINO.Health.Droid.Views.QASettings;
using MvvmCross.Platform.IoC;
using Xunit;
using QASettings = CYRINO.Health.Core.QASettings;

namespace Droid.Tests
{
    /// <summary>
    /// The rating service counts one launch per request, per build, in the shared preferences (through
    /// the app's QA subclass, whose build comes from the QA settings).
    /// </summary>
    public class RatingRequestTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "rating-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void EachRequestCountsALaunch_ANewerBuildCountsAgainFromOne_AnOlderBuildNeitherCountsNorResets()
        {
            Host.DataFolder = _folder;
            MvxSimpleIoCContainer.Initialize();
            var service = new RequestRatingServiceAndroidMock();
            // Build 5 is the starting build, so the next three requests count 1, 2 and 3 against
            // it.
            service.SetMockedCurrentAppBuild(5, false);

            service.TryShowRequestReview();
            service.TryShowRequestReview();
            service.TryShowRequestReview();
            Assert.Equal(5, service.AppStoredBuild);
            Assert.Equal(3, service.LaunchesSinceNewRelease);

            // 6 is newer than the stored 5, so the stored build becomes 6 and the count restarts
            // at 1.
            QASettings.MockAppCurrentBuild = 6;
            service.TryShowRequestReview();
            Assert.Equal(6, service.AppStoredBuild);
            Assert.Equal(1, service.LaunchesSinceNewRelease);

            // 4 is older than the stored 6, so neither the stored build nor the count changes.
            QASettings.MockAppCurrentBuild = 4;
            service.TryShowRequestReview();
            Assert.Equal(6, service.AppStoredBuild);
            Assert.Equal(1, service.LaunchesSinceNewRelease);
            // A new instance reads the same count, which shows the value is persisted rather than
            // held in the service object.
            Assert.Equal(1, new RequestRatingServiceAndroidMock().LaunchesSinceNewRelease);
        }
    }
}
