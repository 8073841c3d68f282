/*
 * Loading texts shown to users, one string constant per screen, plus two general defaults. Because
 * these are const, each value is copied into code that uses it when that code is built. Changing a
 * text therefore needs those callers rebuilt as well.
 */
namespace CYRINO.Health.Core.ViewModels.Resources
{
    public static class PageLoadingMessages
    {
        /// <summary>
        /// General fallback while a download is in progress.
        /// </summary>
        public const string DefaultLoadingMessage = "Hang on. Your download is in process.";
        /// <summary>
        /// Fallback for pages shown in a web view.
        /// </summary>
        public const string DefaultWebViewLoadingMessage = "The page is loading. One moment please!";

        /// <summary>
        /// Longer text for the workout list.
        /// </summary>
        public const string WorkoutList = "We have SO many workouts, it takes a little extra time to load. We'll get you sweating soon!";
        public const string ProgramWorkoutVideo = "Just grabbing your instructor. Your workout is coming!";

        /// <summary>
        /// Program screens: list, details and recap.
        /// </summary>
        public const string ProgramList = "Guides are loading. Hold please!";
        public const string ProgramDetails = "We think you're really going to like this one. Hold on while it loads!";
        public const string ProgramRecap = "Assembling all of the awesome work you did. Just a moment!";

        public const string MealPlans = "Hope you're hungry. We're loading tasty meal plans for you!";

        public const string Coaching = "Hang on while we go get our coaches.";

        public const string Videos = "Your video is loading. Hold please!";

        public const string Account = "Pulling up your account. One moment!";

        /// <summary>
        /// Uses a typographic apostrophe, as does the privacy policy text below, unlike the
        /// straight apostrophes in most other strings here; keep this in mind when searching for or
        /// comparing these texts.
        /// </summary>
        public const string Feedback = "We’d love your feedback. Please hold while the page loads.";

        public const string PrivacyPolicy = "Don’t worry, this page isn’t private. It’s just loading!";

        public const string HealthArticles = "There are A LOT of articles here. Hang on while we load them all!";

        public const string Store = "Hang on while we put all the items on their digital shelves. You'll be shopping soon!";

        public const string Survey = "Writing the questions as fast as we can. Hold please!";

        /// <summary>
        /// Health assessment flow: start, retake, submit, results and recommendations.
        /// </summary>
        public const string HealthAssessment = "Our health coaches are working at super speed to put together your recommendations.";

        public const string RetakeHealthAssessment = "Questions are loading. Just a moment!";

        public const string SubmitHealthAssessment = "Coach Morgan is putting together your recommendations. One moment!";

        public const string HealthAssessmentResults = "Coach Morgan is getting your results. One moment!";

        public const string HealthAssessmentRecommendations = "Coach Morgan is getting your recommendations. One moment!";

        public const string Profile = "Your profile is loading. Just a moment!";

        /// <summary>
        /// Goals flow: categories, goals for one category, and saving a goal.
        /// </summary>
        public const string GoalsCategories = "Loading goal categories. One sec!";

        public const string GoalsForCategory = "We’re getting you some great goals to work on.";

        public const string GoalSave = "Nice goal! Let us quick save it.";
    }
}
