/*
 * Tests video filtering, watch history and the recap screen against a four-video catalogue that is
 * fetched once and then read from an in-memory database. Options builds a filter set from id, name
 * and type tuples. Titles runs that set through the data manager and sorts the titles. The
 * database service is kept in a field so a test can write a rating directly and hand the same
 * service to the recap view model.
 */
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models;
using CYRINO.Health.Core.Modules.Video.ViewModels.Rate;
using CYRINO.Health.Core.Services;
using Newtonsoft.Json;
using Xunit;

namespace Core.Modules.Tests
{
    public class VideoTests
    {
        readonly FakeServer _server = new FakeServer();
        readonly VideoDBService _db = new VideoDBService(new MemoryDbWorker());
        readonly VideoDataManager _videos;

        public VideoTests()
        {
            // Lengths come in milliseconds; tags are optional.
            _server.Routes["GET ltfvideo/v1/fitness"] = _ => JsonConvert.SerializeObject(new
            {
                videos = new object[]
                {
                    Video("a", "Yoga Flow", 600_000, "Yoga", "Kim", "Beginner"),
                    Video("b", "Core Blast", 900_000, "Strength", "Lee", "Advanced"),
                    Video("c", "Long Stretch", 4_000_000, "Yoga", "Lee", null),
                    Video("d", "Hatha", 1_200_000, "Yoga", "Kim", "Intermediate"),
                }
            });
            _videos = new VideoDataManager(new VideoApiService(new WebWorker(_server)), _db, new FakeMembership());
        }

        /// <summary>
        /// Builds one video in the server's JSON shape; a null skill serializes skillLevel as null.
        /// The lengths 600_000, 900_000, 4_000_000 and 1_200_000 ms are 600, 900, 4000 and 1200 s.
        /// </summary>
        static object Video(string id, string title, double length, string category, string instructor, string skill) => new
        {
            id, title, length,
            tags = new
            {
                category = new { title = category },
                instructor = new { title = instructor },
                skillLevel = skill == null ? null : new { title = skill }
            }
        };

        /// <summary>
        /// Each tuple becomes a filter item added under its own type. Duration items are picked by
        /// Id and tag items by Name, so the other value is left empty or zero.
        /// </summary>
        static FilterOptions Options(params (int Id, string Name, VideoFilterType Type)[] filters)
        {
            var options = new FilterOptions();
            foreach (var f in filters)
            {
                options.AddParameter(new VideoFilterItemViewModel(f.Id, f.Name, f.Type), f.Type);
            }
            return options;
        }

        /// <summary>
        /// Sorting makes the comparison independent of the order the database returns.
        /// </summary>
        async Task<string[]> Titles(FilterOptions options) =>
            (await _videos.GetFilteredVideosAsync(options)).Select(v => v.Title).OrderBy(t => t).ToArray();

        [Fact]
        public async Task Filters_DurationBucketsAndTags()
        {
            // 0-15 min takes 600 s but not 900 s (upper bound exclusive); "60+" is open-ended.
            Assert.Equal(new[] { "Yoga Flow" }, await Titles(Options((1, "", VideoFilterType.Duration))));
            // The 900 s video, excluded from bucket 1, lands in bucket 2; the 1200 s video does
            // not.
            Assert.Equal(new[] { "Core Blast" }, await Titles(Options((2, "", VideoFilterType.Duration))));
            // Two duration buckets are or-ed: bucket 1 gives the 600 s video and bucket 6 the 4000
            // s one.
            Assert.Equal(new[] { "Long Stretch", "Yoga Flow" },
                await Titles(Options((1, "", VideoFilterType.Duration), (6, "", VideoFilterType.Duration))));

            // Options of one tag are or-ed, tags are and-ed; a video without skill level never matches one.
            Assert.Equal(new[] { "Core Blast", "Long Stretch" }, await Titles(Options((0, "Lee", VideoFilterType.Instructor))));
            // Category and instructor are and-ed: of this instructor's two videos, only one is
            // Yoga.
            Assert.Equal(new[] { "Long Stretch" },
                await Titles(Options((0, "Yoga", VideoFilterType.HealthFitness), (0, "Lee", VideoFilterType.Instructor))));
            // Two skill levels are or-ed; the video whose skillLevel is null is left out.
            Assert.Equal(new[] { "Hatha", "Yoga Flow" },
                await Titles(Options((0, "Beginner", VideoFilterType.ExperienceLevel), (0, "Intermediate", VideoFilterType.ExperienceLevel))));

            // Option counts leave out the filter's own type: with instructor Lee, each category keeps one video.
            var all = await _videos.GetAllVideosAsync();
            var byLee = Options((0, "Lee", VideoFilterType.Instructor));
            // The counts cover only the two videos that pass the instructor filter: one Strength
            // and one Yoga.
            Assert.Equal(new[] { ("Strength", 1), ("Yoga", 1) }, byLee.GetFilteredClassTypes(all).Select(x => (x.Name, x.Count)).ToArray());
            // There are six duration buckets: 900 s counts in the second and 4000 s in the last.
            Assert.Equal(new[] { 0, 1, 0, 0, 0, 1 }, byLee.GetFilteredDurations(all).Select(x => x.Count).ToArray());

            // The catalogue came from the server once, then from the database.
            Assert.Single(_server.Requests);
        }

        [Fact]
        public async Task WatchedVideo_IsInHistory_AndItsRatingInTheRecap()
        {
            // Fills the database with the catalogue before video d is watched.
            await _videos.GetAllVideosAsync();
            var historyId = _videos.WatchVideo("d");
            // The rating and padded notes are written straight to the database.
            _db.UpdateVideoRate(historyId, 4, " Felt good ");

            var history = Assert.Single(await _videos.GetVideoHistoryAsync());
            // LengthInSec is the milliseconds divided by 1000, so 1_200_000 gives 1200.
            Assert.Equal(("Hatha", 4, 1200d), (history.Video.Title, history.VideoRating, history.Video.LengthInSec));

            var recap = new VideoRecapViewModel(_db);
            recap.Prepare(new VideoRecapViewModel.VideoRecapParameters { VideoHistoryId = historyId });
            await recap.Initialize();
            // The recap finds the entry by its history id and trims the notes to "Felt good".
            Assert.Equal(("Hatha", 4, "Felt good", "d"), (recap.Title, recap.RateValue, recap.WorkoutNotes, recap.VideoId));
        }
    }
}
