/*
 * Holds the fixed text names for screen views and user events: screen names first, then event
 * names for navigation, workouts, coaching, reservations, login help and goals. Every member is a
 * public const string, so the C# compiler copies each value into the code that references it.
 * After a value changes, every assembly that uses it must be rebuilt to pick up the new text.
 * Members whose text contains {0} or {1} are composite format templates that must be filled with
 * string.Format before use; the rest are used as they stand. A few members hold identical text, so
 * code that sees only the text can't tell them apart.
 */
using System;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core
{
    public static class AnalyticsConstants
    {
        //for screen visit
        public const string Message = "Message";

        /// <summary>
        /// Page and the Message constant above use their own names as their text and have no
        /// placeholder.
        /// </summary>
        public const string Page = "Page";

        public const string ScreenViewHome = "Home";

        /// <summary>
        /// Differs from ScreenViewHome only by the ": B2B" suffix, so the two home screens get
        /// separate names.
        /// </summary>
        public const string ScreenViewHomeB2B = "Home: B2B";

        /// <summary>
        /// The three Workout Videos list screens take no argument; only the single-video name below
        /// is a template.
        /// </summary>
        public const string ScreenViewWorkoutVideoNew = "Workout Videos: New";
        public const string ScreenViewWorkoutVideoHistory = "Workout Videos: Watch History";
        public const string ScreenViewWorkoutVideoBrowse = "Workout Videos: Browse";
        /// <summary>
        /// Uses " - " before the bracket where most siblings use ": ".
        /// string.Format(ScreenViewWorkoutVideo, "Core Burn") gives "Workout Videos - [Core Burn]".
        /// </summary>
        public const string ScreenViewWorkoutVideo = "Workout Videos - [{0}]";

        /// <summary>
        /// Each profile step is its own constant, unlike HealthAssessmentStep, which builds the
        /// step number from a placeholder.
        /// </summary>
        public const string ScreenViewProfileStep1 = "Profile Step 1";
        public const string ScreenViewProfileStep2 = "Profile Step 2";
        public const string ScreenViewProfileStep3 = "Profile Step 3";
        public const string ScreenViewProfileStep4 = "Profile Step 4";
        public const string ScreenViewProfileStep5 = "Profile Step 5";
        public const string ScreenViewProfileCompletion = "Profile Completion";
        public const string ScreenViewProfileSummary = "Profile Summary";

        /// <summary>
        /// Class, facility, event and camp each have a Filter and a Results screen, named
        /// "Schedules: &lt;Kind&gt; Filter" and "Schedules: &lt;Kind&gt; Results".
        /// </summary>
        public const string ScreenViewScheduleFavorite = "Schedules: Favorites";
        public const string ScreenViewScheduleClassFilter = "Schedules: Class Filter";
        public const string ScreenViewScheduleClassResults = "Schedules: Class Results";
        public const string ScreenViewScheduleFacilityFilter = "Schedules: Facility Filter";
        public const string ScreenViewScheduleFacilityResults = "Schedules: Facility Results";
        public const string ScreenViewScheduleEventFilter = "Schedules: Event Filter";
        public const string ScreenViewScheduleEventResults = "Schedules: Event Results";
        public const string ScreenViewScheduleCampFilter = "Schedules: Camp Filter";
        public const string ScreenViewScheduleCampResults = "Schedules: Camp Results";
        /// <summary>
        /// Formatting with "Spin 45" yields "Schedules: Details - [Spin 45]".
        /// </summary>
        public const string ScreenViewScheduleDetail = "Schedules: Details - [{0}]";
        public const string ScreenViewScheduleAddToCalendar = "Schedules: Add to Calendar";

        public const string ScreenViewLogIn = "Member Log In";

        public const string ScreenViewCreateAccount = "Create Account";
        
        public const string ScreenViewLegalConsent = "Legal Consent";

        public const string ScreenViewMembershipCard = "Membership Card";

        public const string ScreenViewAccountMessages = "Account Messages";

        public const string ScreenViewAccountInfo = "Account Info";

        public const string ScreenViewAppSettings = "App Settings";

        public const string ScreenViewFeedbackSurvey = "Feedback Survey";

        public const string ScreenViewContactACoach = "Contact a Coach";

        public const string ScreenViewTrainingHome = "Training Home";

        public const string ScreenViewWorkoutHome = "Workouts Home";

        /// <summary>
        /// Strength names nest with ": ". List and Filter are fixed text, while the single workout
        /// name is a template.
        /// </summary>
        public const string ScreenViewStrength = "Workouts: Strength";
        public const string ScreenViewStrengthList = "Workouts: Strength: List";
        /// <summary>
        /// Formatting with "Leg Day" gives "Workouts: Strength: [Leg Day]".
        /// </summary>
        public const string ScreenViewStrengthWorkout = "Workouts: Strength: [{0}]";
        public const string ScreenViewStrengthWorkoutFilter = "Workouts: Strength: Filter";

        public const string ScreenViewWorkoutRecap = "Workout Recap";

        /// <summary>
        /// These two differ in text from ScreenViewFavoriteWorkouts ("Workout Favorite List"),
        /// which is a separate name.
        /// </summary>
        public const string ScreenViewWorkoutFavorites = "Workouts: Favorites";
        public const string ScreenViewWorkoutHistory = "Workouts: History";

        /// <summary>
        /// Cardio follows the Strength pattern but has no Filter screen. The equipment and exercise
        /// lists that follow start with "Workout" and have no "Workouts:" prefix.
        /// </summary>
        public const string ScreenViewCardio = "Workouts: Cardio";
        public const string ScreenViewCardioList = "Workouts: Cardio: List";
        public const string ScreenViewEquipmentList = "Workout Equipment List";
        public const string ScreenViewExerciseList = "Workout Exercise List";

        /// <summary>
        /// Exercise and cardio workout names take the item name in brackets, so "Plank" gives
        /// "Exercise Details: [Plank]".
        /// </summary>
        public const string ScreenViewExerciseDetail = "Exercise Details: [{0}]";
        public const string ScreenViewCardioWorkout = "Workouts: Cardio: [{0}]";

        /// <summary>
        /// Takes a club name; formatting with "Downtown" gives "Club Location Info: [Downtown]".
        /// </summary>
        public const string ScreenViewClubInfo = "Club Location Info: [{0}]";

        public const string ScreenViewClubLocationsViewAll = "Club Locations: View All";
        public const string ScreenViewClubLocationsNearYou = "Club Locations: Near You";

        public const string ScreenViewFavoriteWorkouts = "Workout Favorite List";

        public const string ScreenViewWellnessProgramPurchased = "Wellness Program: Purchased";
        public const string ScreenViewWellnessProgramHistory = "Wellness Program: History";
        public const string ScreenViewWellnessProgramBrowse = "Wellness Program: Browse";

        public const string ScreenViewScheduleHome = "Schedule Home";

        public const string ScreenViewCourtReservations = "Court Reservations";

        public const string ScreenViewVideosHome = "Videos Home";

        /// <summary>
        /// Tab names have no placeholder, so their text is the same whichever program they belong
        /// to.
        /// </summary>
        public const string ScreenViewWellnessProgramRecapResults = "Tab: Results";

        public const string ScreenViewWellnessProgramRecapMaterials = "Tab: Materials";

        public const string ScreenViewProgramTabProgress = "Tab: Progress";
        public const string ScreenViewProgramTabSessions = "Tab: Session";

        /// <summary>
        /// Unlike the bracketed templates, the argument sits inside the text without brackets:
        /// "Sleep" gives "Programs: Sleep Overview".
        /// </summary>
        public const string ScreenViewProgramOverview =  "Programs: {0} Overview";
        public const string ScreenViewProgramContactACoach = "Contact Coach Dana";

        public const string ScreenViewProgramDetails = "Program Details: [{0}]";
        public const string ScreenViewProgramListing = "Programs: List";

        /// <summary>
        /// The step number fills the placeholder: string.Format(HealthAssessmentStep, 3) gives
        /// "Health Assessment Step 3".
        /// </summary>
        public const string HealthAssessmentStep = "Health Assessment Step {0}";
            
        /// <summary>
        /// Needs two arguments. Formatting with "Sleep" and "Day 2" gives "Program:Sleep:Day 2",
        /// and string.Format throws FormatException if only one argument is passed.
        /// </summary>
        public const string ScreenViewProgramSession = "Program:{0}:{1}";

        /// <summary>
        /// Coaching scheduler screens; most read "Coaching: Scheduler - " followed by the step.
        /// </summary>
        public const string ScreenViewCoachingPreConsult = "Coaching: Scheduler  - Pre Consult";
        public const string ScreenViewCoachingPostConsult = "Coaching: Scheduler - Post Consults";
        public const string ScreenViewCoachingConsultScheduled = "Coaching: Consult Scheduled";
        public const string ScreenViewCoachingCalendar = "Coaching: Scheduler - Calendar";
        public const string ScreenViewCoachingSelectNewDateTime = "Coaching: Scheduler - Calendar Error Pop Up";
        /// <summary>
        /// These two cardio names sit among the coaching names but carry no "Coaching:" prefix.
        /// </summary>
        public const string ScreenViewManualCardioWorkout = "Ready To Run";
        public const string ScreenViewTaskCardioWorkout = "Task: Select Cardio Workout";
        public const string ScreenViewCoachingContactInfo = "Coaching: Scheduler - Contact Info";

        public const string ScreenViewTalkToUs = "Talk to Us Landing";

        /// <summary>
        /// The whole screen name is the argument, so formatting with "Results" gives just
        /// "Results".
        /// </summary>
        public const string ScreenViewProgramTab = "{0}";

        /// <summary>
        /// Same text as EventProfile, so a screen view and an event share the word "Profile".
        /// </summary>
        public const string ScreenViewProfile = "Profile";

        public const string ScreenViewGoalCalendar = "Goal Tracking Calendar";

        //for events
        public const string EventGoToAppLTBucks = "Go to App: CYRINO Bucks";
        /// <summary>
        /// Event names begin with this "Go to" group; some add "App:" or "Web:" after "Go to".
        /// </summary>
        public const string EventGoToGroupFitnessVideos = "Go to GF Videos";
        public const string EventGoToTraining = "Go to Training";
        public const string EventGoToStrengthTraining = "Go to Strength Training";
        public const string EventGoToHeartRateTraining = "Go to Heart Rate Training";
        public const string EventGoToWebHealthStore = "Go to Web: Health Store";
        public const string EventGoToAppHealthAssessment = "Go to App: Health Assessment";
        public const string EventGoToWebExperienceLife = "Go to Web: Experience Life";
        public const string EventGoToAppContactCoach = "Go to App: Contact a Coach";
        public const string EventGoToAppMemberAdvantage = "Go to App: Member Advantage";
        public const string EventGoToPrograms = "Go to Programs";
        public const string EventNavToPrograms = "Nav to Programs";
        /// <summary>
        /// Same template as EventProgramSession, so both give "Button: Start" for the argument
        /// "Start" and can't be told apart once formatted.
        /// </summary>
        public const string EventGoToAProgram = "Button: {0}";
        public const string EventGoToSchedules = "Go to Schedules";
        public const string EventGoToCourtReservations = "Go to Book a Court";
        public const string EventGoToLifeCafe = "Go to Life Cafe";

        //nav
        public const string EventNavToHealthStore = "Nav to Health Store";
        /// <summary>
        /// Every navigation event here uses the "Nav to " prefix. EventNavToPrograms above uses it
        /// too, although it sits in the Go to group.
        /// </summary>
        public const string EventNavToTraining = "Nav to Training";
        public const string EventNavToHome = "Nav to Home";
        public const string EventNavToNotifications = "Nav to Notifications";
        public const string EventNavToReservations = "Nav to Reservations";
        public const string EventNavToArticles = "Nav to Articles";
        public const string EventNavToGroupFitnessVideos = "Nav to GF Videos";
        public const string EventNavToMoreMenu = "Nav to More Menu";
        public const string EventNavToSchedules = "Nav to Schedules";
        public const string EventNavToMembershipCard = "Nav to Membership Card";

        /// <summary>
        /// Takes a video title: "Core Burn" gives "Play Video: [Core Burn]".
        /// </summary>
        public const string EventPlayVideo = "Play Video: [{0}]";

        /// <summary>
        /// "Save Item" is also the text of EventWorkoutRecapSaved, so the two constants are equal
        /// strings.
        /// </summary>
        public const string EventScheduleSaved = "Save Item";
        public const string EventScheduleRemove = "Remove Item";

        //workout

        public const string EventWorkoutStart = "Start: [{0}]";
        /// <summary>
        /// The start event above and EventWorkoutFavorite below are templates; the workout events
        /// between them are fixed text.
        /// </summary>
        public const string EventWorkoutPause = "Pause Video";
        public const string EventWorkoutCompleted = "Completed";
        public const string EventWorkoutExtendedTime = "ExtendedTime";
        public const string EventWorkoutEnd = "End Workout";
        public const string EventWorkoutSetCompleted = "Set Completed";
        public const string EventWorkoutRecapSaved = "Save Item";
        public const string EventWorkoutRestTimer = "Start Rest Timer";
        /// <summary>
        /// Formatting with "Leg Day" gives "Favorite: [Leg Day]".
        /// </summary>
        public const string EventWorkoutFavorite = "Favorite: [{0}]";

        public const string EventContactACoachPhoneCall = "Button: Call Health Coach";
        public const string EventContactACoachEmail = "Button: Email Health Coach";

        public const string EventHealthStoreTileClicked = "Go to App: Health Store";
        public const string EventExperienceLifeTileClicked = "Go to App: Experience Life";

        public const string EventChangeClubClicked = "Change Favorite Location";

        public const string EventProfileResume = "Resume Profile";
        public const string EventProfileEdit = "Edit Profile";

        /// <summary>
        /// Three login results appear here: this plain failure, the success below, and
        /// EventFailedLoginInvalidCredentials, whose bracketed reason is fixed text.
        /// </summary>
        public const string EventLoginFailed = "Login Failed";

        public const string EventLoginSuccessful = "Login Successful";

        /// <summary>
        /// The program name goes in brackets after the button label: "Sleep" gives "Button: Start
        /// Program [Sleep]".
        /// </summary>
        public const string EventStartProgram = "Button: Start Program [{0}]";
        public const string EventSaveProgramGoal = "Button: Save Program Goal";
        public const string EventEmailProgramCoach = "Button: Email Coach Dana";

        public const string EventWaistInfo = "Button: Waist Info";
        public const string EventWeightInfo = "Button: Weight Info";
        public const string EventBodyFatInfo = "Button: Body Fat Info";

        public const string EventHomeDialLink = "Home Button Dial Link";
        public const string EventHomeDialLayout = "Home Button Dial";

        /// <summary>
        /// Formatting with "Sleep" gives "Program Completed: [Sleep]".
        /// </summary>
        public const string EventProgramComplete = "Program Completed: [{0}]";

        public const string EventGoToSettings = "Go to Settings page";
        public const string EventGoToAccount = "Go to account site";
        public const string EventGoToLTBucks = "Go to LTBucks";
        public const string EventGoToAccountGuestPasses = "Go to Account - Guest Passes";
        public const string EventGoToFindClub = "Go to Find Club";
        public const string EventGoToClubDetails = "Go to Club Details";
        public const string EventGoToEvents = "Go to Events";
        public const string EventGoToHealthStore = "Go to Health Store";
        public const string EventGoToAppFeedback = "Go to App Feedback";

        /// <summary>
        /// Holds the same text as EventNavToNotifications, even though its name says GoTo.
        /// </summary>
        public const string EventGoToNotifications = "Nav to Notifications";

        /// <summary>
        /// The brackets hold no placeholder, so string.Format returns this text unchanged.
        /// </summary>
        public const string EventFailedLoginInvalidCredentials = "Login Failed: [Invalid Credentials]";

        /// <summary>
        /// Coaching buttons share the "Button: " prefix that many events below also use.
        /// </summary>
        public const string EventCoachingScheduleConsult = "Button: Schedule a consultation";
        public const string EventCoachingLearnMore = "Button: Learn More About Coaching";
        public const string EventCoachingShopCalls = "Button: Shop for Calls";
        public const string EventCoachingAskACoach = "Button: Ask A Coach";
        public const string EventCoachingCancelCall = "Button: Cancel Call";
        public const string EventCoachingRescheduleCall = "Button: Reschedule Call";

        public const string EventCoachingCallUsConsult = "Button: Call Us - During Consult Scheduling";
        public const string EventCoachingEmailUsConsult = "Button: Email Us - During Consult Scheduling";
        public const string EventManualEntry = "Button: Manual Entry";
        public const string EventSaveManualWorkout = "Button: Save Manual Workout";

        public const string EventSelectWithHeartRateTracking = "Button: Select With Heart Rate Tracking";
        public const string EventSelectWithoutHeartRateTracking = "Button: Select Without Heart Rate Tracking";
        public const string EventConnectedRunTaskCompleted = "Button: Connected Run Task Completed";
        public const string EventUnconnectedRunTaskCompleted = "Button: Unconnected Run Task Completed";

        public const string EventBuyMoreDial = "Button: Buy More Dial";
        public const string EventDayPassDial = "Button: Day Pass Dial";

        public const string EventSelectNewDateTime = "Button: Select New Date and Time";

        public const string EventSubmitContactInfo = "Button: Submit Contact Info";

        /// <summary>
        /// Error events use an "Error: " prefix instead of "Button: ".
        /// </summary>
        public const string EventErrorPhoneNumbersMatch = "Error: Phone numbers don't match";
        public const string EventErrorTimesUp = "Error: Try Again time's up";

        public const string EventAppFeedback = "Button: App Feedback";
        public const string EventClubFeedback = "Button: Club Feedback";

        /// <summary>
        /// Has neither a "Go to" nor a "Button:" prefix.
        /// </summary>
        public const string EventGoToMealPlans = "Meal Plans";

        /// <summary>
        /// Same template as EventGoToAProgram, so a session and a program button formatted with the
        /// same argument produce the same text.
        /// </summary>
        public const string EventProgramSession = "Button: {0}";

        public const string EventReserve = "Button: Reserve";
        public const string EventCancelReservation = "Button: Cancel Reservation";
        public const string EventEditReservation = "Button: Edit Reservation;";
        public const string EventViewMyReservations = "Button: View My Reservations";

        public const string EventReservableClasses = "Button: Reservable Classes";
        public const string EventRaquetballCourts = "Button: Raquetball Courts";
        public const string EventSquashCourts = "Button: Squash Courts";
        public const string EventTennisCourts = "Button: Tennis Courts";

        public const string EventAddToWaitlist = "Button: Add To Waitlist";
        public const string EventLeaveWaitlist = "Button: Leave Waitlist";

        /// <summary>
        /// The phone and email help events carry the "Button: " prefix; the forgot-username and
        /// forgot-password names do not.
        /// </summary>
        public const string EventLoginHelpPhone = "Button: Phone";
        public const string EventLoginHelpEmail = "Button: Email";
        public const string EventLoginHelpForgotUsername = "Forgot Username";
        public const string EventLoginHelpForgotPassword = "Forgot Password";

        public const string EventHealthCoaching = "Coaching";

        /// <summary>
        /// The remaining names in the class are plain phrases with no prefix or placeholder.
        /// </summary>
        public const string EventTrackTodaysGoals = "Track Today's Goals";
        public const string EventSetYourGoals = "Set your Goals";
        public const string EventSeeAllGoals = "See All Goals";
        public const string EventHideTodaysGoals = "Hide Today's Goals";

        public const string EventStartANewGoal = "Start a New Goal";
        public const string EventTrackGoalYes = "Track Goal Yes";
        public const string EventTrackGoalNo = "Track Goal No";

        public const string EventProfile = "Profile";
        public const string EventAccount = "Account";

        public const string EventTakeAssessment = "Take Assessment";
        public const string EventUpdateYourAssessment = "Update Your Assessment";
        public const string EventHealthAssessmentReccomendations = "Health Assessment Recommendations";

        public const string EventAddGoal = "Add Goal";
        public const string EventViewGoalDetail = "View Goal Detail";
        public const string EventEndGoal = "End Goal";
        public const string EventGoalRecap = "Goal Recap";
        public const string EventDeleteGoal = "Delete Goal";

        /// <summary>
        /// A workout tag text rather than a screen or event name.
        /// </summary>
        public const string WorkoutTagNoHRFreeflow = "No HR Freeflow";

    }
}
