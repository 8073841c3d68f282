/*
 * Runs the health-assessment flow end to end against a fake HTTP server and in-memory databases.
 * The data manager fetches the form, the questionnaire view model turns its fields into steps and
 * posts the chosen answers, and the summary view models read back what the server returned. The
 * constructor builds one form and answers both the form request and the submission, so both tests
 * share that setup. Membership and navigation are registered as Mvx singletons, which the view
 * models resolve, and every test's constructor registers them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Recommendations;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Video;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.ViewModels.Overview;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Core.Modules.Tests
{
    public class HealthAssessmentTests
    {
        /// <summary>
        /// Builds a form field as an anonymous object whose property names match the JSON the form
        /// request returns. Each comment string becomes an object with a Text property, and
        /// Comments is empty when no strings are passed.
        /// </summary>
        static object Field(int id, string category, string label, string type, object value, params string[] comments) =>
            new { Id = id, Category = category, Label = label, Type = type, Value = value, Comments = comments.Select(c => new { Text = c }) };

        readonly FakeServer _server = new FakeServer();
        readonly FakeMembership _membership = new FakeMembership();
        /// <summary>
        /// Replace answers with a completed task, so the navigation after submitting finishes. The
        /// stub keeps its calls for the navigation assertion.
        /// </summary>
        readonly IAlbevanNavigationService _navigation = Stub<IAlbevanNavigationService>.Of(("Replace", _ => Task.CompletedTask));
        readonly HealthAssessmentDataManager _manager;

        public HealthAssessmentTests()
        {
            // The partyId field carries the member's id rather than a question. The other three
            // are a single choice, a single choice whose options carry a heading and text, and a
            // multiple choice. Only the Fitness and Goals fields have comments.
            var form = new[]
            {
                Field(100, "Member", "partyId", "Text", new { }),
                Field(1, "Fitness", "How often do you exercise?", "Radio", new Dictionary<string, string> { ["Never"] = "Never", ["Weekly"] = "Weekly" }, "Count any activity."),
                Field(4, "Sleep", "How much do you sleep?", "RadioDefined", new Dictionary<string, object> { ["Low Under 6 hours"] = new { Heading = "Low", Text = "Under 6 hours" }, ["Good 7-9 hours"] = new { Heading = "Good", Text = "7-9 hours" } }),
                Field(3, "Goals", "Which goals matter most to you?", "Select", new Dictionary<string, string> { ["Lose weight"] = "Lose weight", ["Build strength"] = "Build strength", ["Sleep better"] = "Sleep better" }, "Choose all that apply."),
            };
            _server.Routes["GET HealthAssessment/forms/1"] = _ => JsonConvert.SerializeObject(new { Id = 1, Name = "Health Assessment", Fields = form });
            // The server keeps the posted answers under the form's categories and adds its recommendations.
            _server.Routes["POST HealthAssessment/parties/7/forms/1/submissions"] = request =>
            {
                // Reads the submission body from the last recorded request, which the handler
                // takes to be the one it is answering, and parses it as the array of posted
                // fields.
                var posted = JArray.Parse(_server.Requests.Last().Body);
                // partyId is dropped here, so the returned result has no row for it.
                var fields = posted.Where(f => (string)f["Label"] != "partyId").Select(f =>
                {
                    // Each anonymous form field is turned into a JObject so it can be read by
                    // property name and matched by Id. Single throws if a posted Id is not in the
                    // form.
                    var asked = JObject.FromObject(form.Single(x => (int)JObject.FromObject(x)["Id"] == (int)f["Id"]));
                    // Label, Type and Value come from the post, while Category and Comments come
                    // from the form; the result rows take their titles and coach comments from
                    // these.
                    return new { Id = (int)f["Id"], Category = (string)asked["Category"], Label = (string)f["Label"], Type = (string)f["Type"], Value = f["Value"], Comments = asked["Comments"] };
                });
                // The response carries one program whose Url is no GUID and one five-minute
                // article. It also carries three workouts: cardio with Url 12, strength with Url
                // 30, and a video-type one whose Url is the video id v1.
                return JsonConvert.SerializeObject(new
                {
                    Id = 55,
                    FormId = 1,
                    Fields = fields,
                    Programs = new[] { new { Name = "Run Ready", Url = "not-a-guid" } },
                    Recommendation = new
                    {
                        Articles = new[] { new { Name = "Sleep well", Url = "https://a.local/sleep", DurationInterval = "Minutes", DurationValue = 5 } },
                        Workouts = new[] { new { Name = "Endurance", Type = "Cardio", Url = "12" }, new { Name = "Push", Type = "Strength", Url = "30" }, new { Name = "Yoga", Type = "Video", Url = "v1" } }
                    }
                });
            };
            // Every service sits over the fake server or an in-memory database, so no test touches
            // a real network or file.
            _manager = new HealthAssessmentDataManager(new HealthAssessmentApiService(new WebWorker(_server)), new HealthAssessmentDbService(new MemoryDbWorker()), _membership);
            // The view models reach membership and navigation through Mvx, not through their
            // constructors.
            Mvx.RegisterSingleton<IMembershipService>(_membership);
            Mvx.RegisterSingleton(_navigation);
        }

        [Fact]
        public async Task Steps_AreAnswered_AndSubmitted_ThenSummarised()
        {
            // Fetches the form for party 7; the submission route uses the same party id.
            Assert.True((await _manager.GetQuestionnaireFormAsync(7, CancellationToken.None)).Success);
            var assessment = new HealthAssessmentViewModel(_manager, _membership);
            assessment.Start();
            // Polls every 50 ms while the loader shows and gives up after 100 tries, about five
            // seconds. A stuck loader then fails the next assertion instead of hanging the test.
            for (var i = 0; assessment.ShowBlockingLoader && i < 100; i++) await Task.Delay(50);

            // The partyId field is no step; each step starts with its question and nothing chosen.
            Assert.Equal(("Step 1 of 3", false), (assessment.Title, assessment.IsNextStepButtonEnabled));
            // Element 0 is the question itself, so the options start at index 1: 1 is Never and 2
            // is Weekly.
            var radio = assessment.CurrentModel.Elements;
            Assert.IsType<QuestionViewModel>(radio[0]);

            // A single choice moves on by itself; picking again keeps one choice.
            radio[2].ChooseItem.Execute(null);
            // Choosing Weekly moved on to the next step, so the test goes back to answer the same
            // element list again.
            assessment.PrevCommandClicked.Execute(null);
            radio[1].ChooseItem.Execute(null);
            // After Weekly and then Never, only Never is set: a new radio choice clears the
            // earlier one.
            Assert.Equal(new[] { "Never" }, radio.Where(e => e.IsValueSet).Select(e => e.Title));
            // Choosing again advanced once more. Step reads 1 here, while the first step's title
            // said Step 1, so Step counts from zero.
            Assert.Equal(1, assessment.Step);

            // Filtering by type leaves out the question element. Each option's Header and Title
            // come from the Heading and Text of its value.
            var sleep = assessment.CurrentModel.Elements.OfType<SingleSelectWithTitleViewModel>().ToList();
            Assert.Equal(new[] { ("Low", "Under 6 hours"), ("Good", "7-9 hours") }, sleep.Select(e => (e.Header, e.Title)));
            // Choosing Low advances to the last step.
            sleep[0].ChooseItem.Execute(null);

            // Several goals may be chosen; the last step submits.
            Assert.Equal(("Step 3 of 3", "SUBMIT"), (assessment.Title, assessment.Next));
            // Index 0 is again the question, so 1 is Lose weight and 3 is Sleep better, leaving
            // Build strength unchosen.
            var goals = assessment.CurrentModel.Elements;
            goals[1].ChooseItem.Execute(null);
            goals[3].ChooseItem.Execute(null);
            // The command is cast to MvxAsyncCommand so the test can await both the submission and
            // the navigation that follows it.
            await ((MvxAsyncCommand)assessment.NextCommandClicked).ExecuteAsync();

            // Exactly one POST must have been sent; its body is the same field array the server
            // route parses.
            var posted = JArray.Parse(_server.Requests.Single(r => r.Request.Method.Method == "POST").Body);
            // The partyId field is posted first even though it was no step, and the fields keep
            // the form's order.
            Assert.Equal(new[] { "partyId", "How often do you exercise?", "How much do you sleep?", "Which goals matter most to you?" }, posted.Select(f => (string)f["Label"]));
            // The party id is sent as the string "7", inside an object keyed by the field's label.
            Assert.Equal("7", (string)posted[0]["Value"]["partyId"]);
            // A multiple choice posts an object whose property names are the chosen keys; only the
            // two chosen ones appear.
            Assert.Equal(new[] { "Lose weight", "Sleep better" }, ((JObject)posted[3]["Value"]).Properties().Select(p => p.Name));
            // A titled choice posts its whole value object, with heading and text, under its key.
            Assert.True(JToken.DeepEquals(new JObject { ["Heading"] = "Low", ["Text"] = "Under 6 hours" }, posted[2]["Value"]["Low Under 6 hours"]));
            Assert.Contains(((Stub<IAlbevanNavigationService>)(object)_navigation).Calls, c => c.Method.Name == "Replace" && c.Method.GetGenericArguments()[0] == typeof(HealthAssessmentSummaryViewModel));
            // Submitting marks the membership's member as having completed the assessment.
            Assert.True(_membership.Member.HealthAssessmentCompleted);

            // Results: one row per answer under its category, the coach's comment after it, retake last.
            var results = new HealthAssessmentSummaryResultsViewModel(_manager, _membership);
            // Row titles are the Category values the POST route copied from the form.
            await results.Initialize();
            // Sleep has no coach row because its field has no comments, and the two goals are
            // joined with a newline. The switch maps each item kind to one string and falls back
            // to the type name, so an unexpected item shows up by name when the assertion fails.
            Assert.Equal(new[] { "Fitness: Never", "coach: Count any activity.", "Sleep: Low Under 6 hours", "Goals: Lose weight\nSleep better", "coach: Choose all that apply.", "Retake Health Assessment" },
                results.Items.Select(i => i switch
                {
                    SummaryResultsItemViewModel r => r.Title + ": " + r.Description,
                    SummaryCoachItemViewModel c => "coach: " + c.CoachComment,
                    SummaryButtonItemViewModel b => b.Title,
                    _ => i.GetType().Name
                }));
        }

        [Fact]
        public async Task Recommendations_ListWorkoutsVideosAndArticles_UnderTheirHeaders()
        {
            // Submits an empty answer list for party 7. The route still returns its
            // recommendations, so the recommendations view model has data without the
            // questionnaire being run.
            await _manager.SaveQuestionnaireResultsAsync(7, new List<ALBEVAN.HealthAssessment.DTO.Field>());
            // The catalogue holds one video whose id v1 matches the video-type workout's Url; its
            // tags are empty.
            _server.Routes["GET ltfvideo/v1/fitness"] = _ => JsonConvert.SerializeObject(new { videos = new[] { new { id = "v1", title = "Yoga", length = 60000, tags = new { } } } });
            // GetWorkouts returns an empty list, so no workout rows appear under the Workouts
            // header. The stub records the id string it was given.
            var workouts = Stub<IWorkoutDataManager>.Of(("GetWorkouts", _ => new List<WorkoutItemBaseViewModel>()));
            // Programs report NotReachable, and GetSetting answers with a last-updated time of
            // now. The video manager shares the fake server but has its own in-memory database.
            var recommendations = new HealthAssessmentSummaryRecommendationsViewModel(new WeakReference(null), _manager,
                Stub<IProgramsManager>.Of(("PrepareProgramsCacheAsync", _ => Task.FromResult(NetworkStatus.NotReachable))),
                Stub<ISettingsService>.Of(("GetSetting", _ => new DBSetting(DBSetting.Setting.LastUpdatedTime, DateTime.Now))),
                new VideoDataManager(new VideoApiService(new WebWorker(_server)), new VideoDBService(new MemoryDbWorker()), _membership),
                workouts, CancellationToken.None);

            await recommendations.Initialize();

            // Cardio and strength workouts are asked for by prefixed id; guides are left out while programs can't load.
            Assert.Equal("c_12,s_30,", ((Stub<IWorkoutDataManager>)(object)workouts).Calls.Single(c => c.Method.Name == "GetWorkouts").Args[0]);
            // The Workouts header is followed by the matched video even though no workouts came
            // back. The Articles header precedes the article, and the contact row comes last.
            Assert.Equal(new[] { "coach", "Workouts", "video Yoga", "Articles", "article Sleep well", "contact" },
                recommendations.Items.Select(i => i switch
                {
                    HeaderRecommendViewModel h => h.Title,
                    VideoItemViewModel v => "video " + v.Title,
                    ArticleRecommendViewModel a => "article " + a.Title,
                    SummaryContactCoachItemViewModel _ => "contact",
                    SummaryCoachItemViewModel _ => "coach",
                    _ => i.GetType().Name
                }));
            // The article's DurationValue of 5 leads TimeToRead; only the number and the space
            // after it are checked.
            Assert.StartsWith("5 ", recommendations.Items.OfType<ArticleRecommendViewModel>().Single().TimeToRead);
        }
    }
}
