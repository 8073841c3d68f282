/*
 * Supplies the captions, prompts and messages the app shows, gathered in the nested Strings class
 * of the partial AppRes. Callers read a text by name: a const comes straight from its literal,
 * while the settable properties are filled in one pass by Init when the type initialises and
 * afterwards stay shared, mutable values. Nothing here formats, localises or checks text, so a
 * text with {0} or {1} is returned raw and becomes display text only once String.Format fills it
 * with a matching number of arguments. Several members hold the same wording separately, such as
 * YouDontHaveFavorites and NoFavoriteWorkouts, so changing one leaves the other as it was.
 */
namespace CYRINO.Health.Core.Resources
{
    public static partial class AppRes
    {
        /// <summary>
        /// Display texts. Property initializers run before the static constructor, so where a
        /// property has both an initializer and an assignment in Init, readers see the Init value.
        /// Init is public: calling it again resets every property it assigns and discards runtime
        /// overrides. Properties set only by an initializer are left alone.
        /// </summary>
        public static class Strings
        {
            /// <summary>
            /// Like most settable texts here, this has no initializer and gets its value from Init.
            /// The static constructor runs Init before any read, so reading it never yields null
            /// unless someone assigns null.
            /// </summary>
            public static string LtBucksLoadingMessage { get; set; }

            /// <summary>
            /// const values are copied into every assembly that references them at compile time.
            /// After editing this or any const below, rebuild those assemblies or they keep the old
            /// text. Reading a const also does not trigger the static constructor.
            /// </summary>
            public const string EmailSecurityAlertText = "Please avoid sending any sensitive health information through email, as communications through this channel are not encrypted.";

            public static string ScanditApiKey { get; set; }

            /// <summary>
            /// Done, Ok and Cancel are generic captions shared by every reader of this static
            /// class, so a runtime assignment changes the caption everywhere at once, not only on
            /// the screen that made it.
            /// </summary>
            public static string Done { get; set; }
            public static string Ok { get; set; }

            public static string Cancel { get; set; }

            /// <summary>
            /// Init sets this to "Log Out". The text on screen follows the assigned value, not the
            /// property name, so searching the UI wording finds this member only through Init.
            /// </summary>
            public static string SignOut { get; set; }

            public static string SignOutMessage { get; set; }

            /// <summary>
            /// Init gives this the same text that NavMenuAccountSettingsButtonTitle returns. The
            /// two are independent, and only this one can be reassigned at runtime.
            /// </summary>
            public static string Settings { get; set; }

            public static string VideoHistory { get; set; }
            public static string Videos { get; set; }
            
            /// <summary>
            /// Holds the same sentence as
            /// AppRes.NoAccessDialogViewModelResources.NoAccessToTheInternet. They are separate
            /// properties, so rewording or overriding one leaves the other unchanged.
            /// </summary>
            public static string InternetFailureMessage { get; set; }
            
            public static string CreateAccountTitle { get; set; }
            /// <summary>
            /// Init assigns "Workout Videos", so the visible text does not repeat the property
            /// name.
            /// </summary>
            public static string BrowseVideos { get; set; }

            public static string MemberNumberLabel { get; set; }

            public static string MembershipLevelLabel { get; set; }

            /// <summary>
            /// Init resets this text, while DayPasses and PurchaseDayPasses are set only by their
            /// initializers and keep any runtime value across an Init call.
            /// </summary>
            public static string VisitorPasses { get; set; }

            /// <summary>
            /// Init assigns the shorter caption "Time".
            /// </summary>
            public static string TimePeriod { get; set; }


            /// <summary>
            /// Init gives this "Cardio Training", while LifeTimeTrainingTitle gets only "Training";
            /// both are reset in the same Init call.
            /// </summary>
            public static string CardioTraningTitle { get; set; }
            public static string LifeTimeTrainingTitle { get; set; }
            public static string WalletButtonTitle { get; set; }
            public static string Steps { get; set; }
            public static string AllCardioWorkoutsFormat { get; set; }

            public static string AllStrengthWorkoutsFormat { get; set; }

            public static string Apply { get; set; }
            public static string Workouts { get; set; }
            public static string WorkoutDetails { get; set; }
            public static string WorkoutVideo { get; set; }
            /// <summary>
            /// Age group labels with their ranges written into the text. As consts they cannot be
            /// replaced at runtime.
            /// </summary>
            public const string Seniors = "Seniors (55+)";
            /// <summary>
            /// The age ranges exist only inside these texts. Nothing in this class checks an age
            /// against them, so changing a boundary means editing the text itself.
            /// </summary>
            public const string Adults = "Adults (18+)";
            public const string Youth = "Youth (12 - 18 years)";
            public const string Kids_6Y = "Kids (6 - 12 years)";
            public const string Kids_3Y = "Kids (3 - 6 years)";
            public const string Kids_3M = "Kids (3 months - 3 years)";
            public const string TodaysWorkout = "Today's Workout";

            public const string GetStarted = "Get Started";

            /// <summary>
            /// A const may only be built from constants, so Constants.numReplacementString must
            /// itself be a const string. The result is that token followed by " items needed", and
            /// nothing in this class replaces the token.
            /// </summary>
            public const string NumberItemsNeeded = Constants.numReplacementString + " items needed";

            /// <summary>
            /// The colon is part of the text, so code that appends its own separator after this
            /// label shows two.
            /// </summary>
            public const string Devices = "Devices:";

            public const string PairInstructions = "Please force quit any apps that have recently used your device, and move away from devices that you do not wish to connect with.";

            public const string SearchingForDevices = "Searching for devices...";

            public const string BluetoothLEDevices = "Crestline Connect supports Bluetooth LE devices.";
            public const string FindOneAtLTStore = "Find one at Crestline's Online Store";
            /// <summary>
            /// Unlike its neighbours, this const is an address rather than a caption, and nothing
            /// in this class opens or checks it.
            /// </summary>
            public const string PrivacyURL = "https://mobile.crestline.example/policy/privacy-policy.app.html";

            /// <summary>
            /// Editing this text also changes CardioSettingsKeepScreenActive's default. A value
            /// already assigned to that property at runtime stays in place until Init runs again.
            /// </summary>
            public const string KeepScreenActive = "Keep Screen Active";

            public const string SupportedDevices = "Supported Devices";

            public const string NoDevicesFound = "No Devices were found.";
            public const string LicenceAgreementTitle = "License Agreement";
            /// <summary>
            /// Paragraphs are separated by \n\n, and numbered sections start with \n plus four
            /// spaces. The text carries its layout only through these characters, so keep them when
            /// editing.
            /// </summary>
            public const string LicenceAgreement = "END-USER LICENSE AGREEMENT FOR the Crestline LTConnect Mobile Application (App). PLEASE READ THE TERMS AND CONDITIONS OF THIS LICENSE AGREEMENT CAREFULLY: Crestline Club, Inc.’s End-User License Agreement (EULA) is a legal agreement between you and Crestline Club, Inc. (Crestline) for the App, including any associated software components. The App is protected by copyright laws and international copyright treaties, as well as other intellectual property laws and treaties. The App is licensed, not sold.  Crestline reserves all rights not expressly granted to you herein.\n\n    THIS AGREEMENT CONTAINS WARRANTY AND LIABILITY DISCLAIMERS THAT MAY AFFECT YOUR LEGAL RIGHTS. BY INSTALLING, COPYING, OR OTHERWISE USING THE APP, YOU AGREE TO BE BOUND BY THE TERMS OF THIS EULA. THIS EULA REPRESENTS THE ENTIRE AGREEMENT CONCERNING THE APP BETWEEN YOU AND CRESTLINE, AND IT SUPERSEDES ANY PRIOR PROPOSAL, REPRESENTATION, OR UNDERSTANDING BETWEEN THE PARTIES. IF YOU DO NOT AGREE TO THE TERMS OF THIS EULA, DO NOT INSTALL OR USE THE APP.\n\n    1.     GRANT OF LICENSE. Crestline hereby agrees to license the App to you on a non-exclusive and non-transferable basis and in accordance with the terms of use set forth herein and in the App.  You may not rent, lease, lend, sell, redistribute or sublicense the App.  You may not copy (except as permitted herein), decompile, reverse engineer, disassemble, attempt to derive source code of, modify, or create derivative works of the App, any updates, or any part thereof (except to the extent any restriction is prohibited by law or may be permitted by the licensing terms of any open source components included in the App). Any attempt of the aforementioned actions is a violation of the rights of Crestline and its licensors.\n    2.     DATA COLLECTION AND USE CONSENT.   You agree that Crestline may collect and use certain information about you and the device with which you access the App, including but not limited to technical information about your device, systems, software and peripherals as well as information about your use of the App and the purchases made through the App.\n    3.     THIRD PARTY MATERIALS AND SERVICES. By using the App you may encounter or access certain goods or services provided by Crestline or third parties.  Accessing, using or purchasing such goods or services may require payment of additional fees and agreeing to additional terms of use or purchase terms and conditions.  Crestline is not responsible for any content on any third party site or for any third party goods and services.\n    4.     COMPLIANCE WITH RULES, APPLICABLE LAWS AND EXPORT. Your use of the App is subject to the terms and conditions of Crestline and the Member Advantage program, which are subject to change at any time. You must comply with all applicable laws regarding use of the App. You agree not to export or re-export the App to any country in violation of the export control laws of the United States of America.\n    5.     TERMINATION . This license is effective until terminated by you or Crestline. Without prejudice to any other rights, Crestline may terminate this EULA if you fail to comply with the terms and conditions of this EULA. In such event, you must destroy all copies of the App in your possession.  Crestline reserves the right to terminate this EULA for any reason and without any further notice to you.\n    6.     COPYRIGHT. All title, including but not limited to copyrights, in and to the App and any copies thereof are owned by Crestline. All title and intellectual property rights in and to the content which may be accessed through use of the App is the property of the respective content owner and may be protected by applicable copyright or other intellectual property laws and treaties. This EULA grants you no rights to use such content. All rights not expressly granted are reserved by Crestline.\n    7.     NO WARRANTIES. Crestline expressly disclaims any warranty for the App. The App is provided 'As Is' without any express or implied warranty of any kind, including but not limited to any warranties of merchantability, noninfringement, or fitness of a particular purpose. Crestline does not warrant or assume responsibility for the accuracy or completeness of any information, text, graphics, links or other items contained within the App. Crestline makes no warranties respecting any harm that may be caused by the transmission of a computer virus, worm, time bomb, logic bomb, or other such computer program. Crestline further expressly disclaims any warranty or representation to you or to any third party.\n    8.     LIMITATION OF LIABILITY. IN NO EVENT SHALL CRESTLINE OR ITS SUPPLIERS, INCLUDING ANY THIRD PARTY DATA PROVIDERS, BE LIABLE TO YOU OR ANY OTHER PARTY FOR ANY ACCIDENTS, PROPERTY DAMAGE, PERSONAL INJURY, DEATH, OR ANY COMPENSATORY, INDIRECT, INCIDENTAL, SPECIAL, OR CONSEQUENTIAL DAMAGES (INCLUDING, WITHOUT LIMITATION, INDIRECT, DIRECT, SPECIAL, PUNITIVE, OR EXEMPLARY DAMAGES FOR LOSS OF BUSINESS, LOSS OF PROFITS, BUSINESS INTERRUPTION, OR LOSS OF BUSINESS INFORMATION) ARISING OUT OF THE USE OF OR INABILITY TO USE THE APP AND ANY THIRD-PARTY GOODS, SERVICES, DATA OR CONTENT, EVEN IF CRESTLINE HAS BEEN ADVISED OF THE POSSIBILITY OF SUCH DAMAGES. CRESTLINE SHALL HAVE NO LIABILITY WITH RESPECT TO THE CONTENT OF THE APP OR ANY PART THEREOF, INCLUDING BUT NOT LIMITED TO ERRORS OR OMISSIONS CONTAINED THEREIN, LIBEL, INFRINGEMENTS OF RIGHTS OF PUBLICITY, PRIVACY, TRADEMARK RIGHTS, BUSINESS INTERRUPTION, PERSONAL INJURY, LOSS OF PRIVACY, MORAL RIGHTS OR THE DISCLOSURE OF CONFIDENTIAL INFORMATION. SOME STATES AND COUNTRIES DO NOT ALLOW THE EXCLUSION OF INCIDENTAL OR CONSEQUENTIAL DAMAGES, SO THE ABOVE LIMITATIONS MAY NOT APPLY TO YOU.\n    9.     Miscellaneous. This EULA and the use of the App shall be subject to and governed by the laws of Minnesota, excluding its conflicts of law rules. Your use of the App may also be subject to other local, state, national, or international laws. Any disputes arising out of this EULA or the App shall be heard by the state or federal courts within the state of Minnesota and you hereby waive any right to a trial by jury. You are responsible for any applicable charges and fees associated with any data plan fees or charges of any kind that may be required by your carrier when accessing or using the App.  You are also responsible for charges for any purchases made within the App and for compliance with any additional terms and conditions associated with the purchase of goods or services from Crestline or a third party using the App. No delay or failure by Crestline to enforce any right or provision of this EULA shall be considered a waiver thereof.  This EULA will bind and inure to the benefit of any permitted successors and permitted assigns of the parties.  If any provision of the EULA is determined to be invalid, illegal or unenforceable, the remaining provisions of this EULA will remain in full force, if the essential provisions of this EULA for each party remain, valid, legal, and enforceable.  Crestline reserves the right to amend this EULA or the App at any time and without notice to you.  If you do not agree to, or cannot comply with the EULA as amended, you must stop using the App.  You will be deemed not have accepted the EULA as amended if you continue to use the App after any amendments have been made to the EULA.";

            /// <summary>
            /// As a const, this differs from DeviceDisconnectedNotificationTitle and
            /// DeviceDisconnectedNotificationContent: it can be neither overridden at runtime nor
            /// restored by Init.
            /// </summary>
            public const string DeviceWasDisconnected = "Device was disconnected. Please, check connection";

            /// <summary>
            /// Written with full get and set blocks, but it is an ordinary auto-property like the
            /// one-line ones. Init assigns "Strength Workouts".
            /// </summary>
            public static string StrengthWorkouts
            {
                get;
                set;
            }
            

            /// <summary>
            /// Init replaces this initializer value straight away, so edit the text in Init
            /// instead.
            /// </summary>
            public static string StrengthTraining
            {
                get;
                set;
            } = "Strength Training";

            /// <summary>
            /// CardioWorkoutsWithHR and CardioWorkoutsWithoutHR below hold only the heart-rate
            /// qualifier, "With" or "Without Heart Rate Tracking", so neither repeats the word
            /// Cardio from this text.
            /// </summary>
            public static string CardioWorkouts
            {
                get;
                set;
            }

            public static string CardioWorkoutsWithHR
            {
                get;
                set;
            }

            public static string CardioWorkoutsWithoutHR
            {
                get;
                set;
            }

            public static string Exercises
            {
                get;
                set;
            }

            /// <summary>
            /// Get-only: fixed at type initialisation and untouched by Init or any setter.
            /// </summary>
            public static string ExerciseLibrary
            {
                get;
            } = "Exercise Library";

            /// <summary>
            /// Two placeholders: String.Format(ExerciseIndexFormat, 3, 8) gives "Exercise 3 of 8".
            /// </summary>
            public static string ExerciseIndexFormat
            {
                get;
                set;
            }

            /// <summary>
            /// {0} is the number of seconds: 30 gives "Rest 30 Seconds".
            /// </summary>
            public static string RestForSecondsFormat
            {
                get;
                set;
            }
            /// <summary>
            /// {0} is the set number: 2 gives "Set 2 Complete".
            /// </summary>
            public static string SetCompleteFormat
            {
                get;
                set;
            }

            public static string Hide
            {
                get;
                set;
            }
            public static string Previous
            {
                get;
                set;
            }
            public static string Next
            {
                get;
                set;
            }

            public static string Filter
            {
                get;
                set;
            }
            public static string FavoriteWorkouts
            {
                get;
                set;
            }
            public static string NoFavoriteWorkouts
            {
                get;
                set;
            }

            public static string Remove
            {
                get;
                set;
            }


            /// <summary>
            /// {0} is filled by the caller. How the completion date reads depends on the argument,
            /// not on this text.
            /// </summary>
            public static string CompletedOnFormat
            {
                get;
                set;
            }
            
            public static string WorkoutNotes
            {
                get;
                set;
            }

            public static string ExercisesCompleted
            {
                get;
                set;
            }
            

            /// <summary>
            /// {0} is the set number: 1 gives "Set 1".
            /// </summary>
            public static string ExerciseSetNameFormat
            {
                get;
                set;
            }
            

            public static string WorkoutRecap
            {
                get;
                set;
            }

            public static string StrengthWorkoutRecapReps
            {
                get;
                set;
            }
            
            public static string StrengthWorkoutRecapLbs
            {
                get;
                set;
            }

            public static string RepeatWorkout
            {
                get;
                set;
            }

            /// <summary>
            /// Get-only like ExerciseLibrary, so Init and runtime code cannot change it.
            /// </summary>
            public static string EnterNotes { get; } = "Press to enter notes";
            

            public static string ConfirmEndWorkout
            {
                get;
                set;
            }

            /// <summary>
            /// Init assigns "Workout History", so searching for that wording leads here and not to
            /// a member named after it.
            /// </summary>
            public static string HistoricalWorkouts
            {
                get;
                set;
            }
            /// <summary>
            /// {0} is a count: 12 gives "All Exercises (12)".
            /// </summary>
            public static string AllExercisesFormat
            {
                get;
                set;
            }

            public static string PromptToContinueOrEndWorkoutInProgress
            {
                get;
                set;
            }

            public static string PromptToSaveCardioWorkoutSession
            {
                get;
                set;
            }

           


            /// <summary>
            /// Continue is a standalone caption. PromptToContinueOrEndWorkoutInProgress does not
            /// embed it, so rewording one does not change the other.
            /// </summary>
            public static string Continue
            {
                get;
                set;
            }

            public static string Close
            {
                get;
                set;
            }

            public static string No
            {
                get;
                set;
            }

            public static string Save
            {
                get;
                set;
            }

            public static string Delete
            {
                get;
                set;
            }

            public static string WorkoutHighlights
            {
                get;
                set;
            }

            public static string MinimumHeartRate
            {
                get;
                set;
            }

            public static string AverageHeartRate
            {
                get;
                set;
            }

            public static string MaximumHeartRate
            {
                get;
                set;
            }

            public static string AverageSpeed
            {
                get;
                set;
            }

            public static string AveragePace
            {
                get;
                set;
            }

            public static string TotalTime
            {
                get;
                set;
            }

            public static string WorkoutTimeline
            {
                get;
                set;
            }

            /// <summary>
            /// The three trailing dots are separate full stops, not a single ellipsis character;
            /// WorkoutTimelineLoadFailed ends the same way, which matters when comparing or
            /// trimming these texts.
            /// </summary>
            public static string WorkoutTimelineIsLoading
            {
                get;
                set;
            }

            public static string WorkoutTimelineLoadFailed
            {
                get;
                set;
            }

            /// <summary>
            /// Init gives this and PromptToRetryUpdateTrainingData sentences that differ only in
            /// "loaded" versus "updated", so the two cases stay distinguishable on screen.
            /// </summary>
            public static string PromptToRetryInitialSyncTrainingData { get; set; }

            public static string PromptToRetryUpdateTrainingData { get; set; }

            /// <summary>
            /// Init assigns Return before Retry, the reverse of this declaration order. Order
            /// inside Init only decides the outcome where a property is assigned twice.
            /// </summary>
            public static string Retry { get; set; }

            public static string Return { get; set; }

            public static string DownloadingTrainingData { get; set; }

            public static string Overview { get; set; }

            public static string Equipment { get; set; }

            /// <summary>
            /// Init assigns "Total body", while TotalBodyTag gets lower-case "total body". C#
            /// string equality is case-sensitive by default, so the two do not compare equal.
            /// </summary>
            public static string WorkoutFocus { get; set; }

            /// <summary>
            /// Uses Environment.NewLine, so the break is the runtime's line separator, unlike the
            /// \n in the other multi-line texts. Init assigns the same value again.
            /// </summary>
            public static string WorkoutFinishedCongrats { get; set; } = $"Nice Work!{System.Environment.NewLine}You finished your workout.";

            public static string Favorite { get; set; }

            public static string Unfavorite { get; set; }

            /// <summary>
            /// Init assigns "View Workout History", so the text says Workout where the property
            /// name says Training.
            /// </summary>
            public static string ViewTrainingHistory { get; set; }

            public static string WorkoutRecapOptions { get; set; }

            public static string Edit { get; set; }

            public static string TotalBodyTag { get; set; }

            public static string YouDontHaveFavorites { get; set; }

            public static string YouDontHaveHistory { get; set; }

            /// <summary>
            /// Get-only, so neither Init nor callers can replace this text or ScanAgain.
            /// </summary>
            public static string TryScanAgainOrFinish { get; } = "Available device not found. Please scan again or end workout.";

            public static string FindWorkout { get; set; }

            public static string ScanAgain { get; } = "Scan again";  
            public static string Display { get; set; }

            /// <summary>
            /// Copies the KeepScreenActive const; Init assigns the same const again.
            /// </summary>
            public static string CardioSettingsKeepScreenActive { get; set; } = KeepScreenActive;

            public static string CardioSettingsVolume { get; set; }

            public static string ZoneMotivation { get; set; }

            public static string AudioCuesHint { get; set; }

            public static string IntervalIndicator { get; set; }

            public static string HalfWayThroughZone { get; set; }

            public static string RemainingSecInZone { get; set; }

            /// <summary>
            /// Init gives this the bare word "Types", while PromptTypes and TypesOfPrompts hold
            /// longer forms of the same caption. Each of the three is set on its own.
            /// </summary>
            public static string Types { get; set; }

            public static string Off { get; set; }

            public static string EveryMin { get; set; }

            public static string EveryMinExactNumber { get; set; }

            public static string EverySecExactNumber { get; set; }

            /// <summary>
            /// Min and MIN, like HR and HeartRate, are distinct properties because C# names are
            /// case-sensitive. Init gives Min "Min" and MIN "MIN", so picking the wrong one changes
            /// the capitalisation on screen.
            /// </summary>
            public static string Min { get; set; }

            public static string Max { get; set; }

            public static string CardioSettingsGeneralPrompts { get; set; }

            public static string Frequency { get; set; }

            public static string SelectMetabolicProfileInstruction { get; set; }

            public static string ExerciseInformationError { get; set; }

            /// <summary>
            /// FrequencyPrompts and FrequencyOfPrompts hold reorderings of the same words. They are
            /// assigned independently, so updating one wording does not update the other or
            /// Frequency.
            /// </summary>
            public static string FrequencyPrompts { get; set; }

            public static string FrequencyOfPrompts { get; set; }

            public static string PromptTypes { get; set; }

            public static string TypesOfPrompts { get; set; }

            public static string CurrentFormat { get; set; }

            public static string HeartRate { get; set; }

            /// <summary>
            /// Init assigns "Heart Rate Monitor", so the text names one kind of device even though
            /// the property name is general.
            /// </summary>
            public static string ExternalDevices { get; set; }

            public static string PairAHeartRateMonitor { get; set; }

            public static string DeviceDisconnectedNotificationTitle { get; set; }

            public static string DeviceDisconnectedNotificationContent { get; set; }

            public static string Unlimited { get; set; }

            /// <summary>
            /// {0} is the result count: 7 gives "7 Matching Results".
            /// </summary>
            public static string MatchingResultsFormat { get; set; }

            public static string ExerciseList { get; set; }

            public static string NextExercise { get; set; }

            /// <summary>
            /// End, EndWorkout, EndSaveWorkout and EndWithoutSaveWorkout are four separate texts of
            /// different lengths. Init resets all of them together, but a runtime change to one
            /// leaves the rest untouched.
            /// </summary>
            public static string EndWorkout { get; set; }

            /// <summary>
            /// The ampersand is a literal character in the text, and nothing here escapes it for
            /// any markup that reads it.
            /// </summary>
            public static string EndSaveWorkout { get; set; }

            public static string EndWithoutSaveWorkout { get; set; }

            public static string BackToWorkout { get; set; }

            public static string End { get; set; }

            public static string StartWorkout { get; set; }

            /// <summary>
            /// Start and StartWorkout are separate texts, as are Stop and EndWorkout, so shortening
            /// one caption leaves its longer sibling unchanged.
            /// </summary>
            public static string Start { get; set; }

            public static string Stop { get; set; }

            public static string Pause { get; set; }

            public static string Paused { get; set; }

            public static string TapToResume { get; set; }

            /// <summary>
            /// A bare word with no placeholder. RemainingSecInZone is a separate fixed sentence,
            /// not built from this text.
            /// </summary>
            public static string Remaining { get; set; }

            // Zone profiles
            public static string ZoneProfile { get; set; }

            public static string ZoneProfiles { get; set; }

            public static string CreateProfile { get; set; }

            public static string ExerciseDetails { get; set; }

            /// <summary>
            /// PrimaryMuscleLabel, FocusMusclesLabel and EquipmentLabel end with a colon inside the
            /// text, while Equipment holds the same word without one, so the two equipment texts
            /// are not interchangeable.
            /// </summary>
            public static string PrimaryMuscleLabel { get; set; }

            public static string FocusMusclesLabel { get; set; }

            public static string EquipmentLabel { get; set; }

            /// <summary>
            /// Expression-bodied with no setter. It is evaluated on every read, cannot be
            /// overridden at runtime and is not touched by Init. The same holds for the other =&gt;
            /// members below.
            /// </summary>
            public static string TabBarHomeButtonTitle => "Home";

            /// <summary>
            /// Returns the word Init gives the settable Workouts property, but the two are not
            /// linked: assigning Workouts leaves this tab title as it is.
            /// </summary>
            public static string TabBarWorkoutsButtonTitle => "Workouts";

            public static string TabBarMoreButtonTitle => "More";

            public static string NavMenuCardButtonTitle => "Card";

            public static string NavMenuEarnHealthyDollarsTitle => "Earn Healthy Dollars";
            public static string NavMenuMessagesButtonTitle => "Messages";

            public static string NavMenuAccountSettingsButtonTitle => "Settings";

            public static string NavMenuStoreButtonTitle => "Shop Healthy";

            public static string NavMenuFeedbackButtonTitle => "Feedback";

            public static string HealthAssessmentTitle => "Health Assessment";

            /// <summary>
            /// Returns "Resources", and ProgramsButtonTitle returns "Guides", so the visible
            /// captions differ from the member names.
            /// </summary>
            public static string HomeArticlesButtonTitle => "Resources";

            public static string ProgramsButtonTitle => "Guides";

            /// <summary>
            /// The number is returned as a hyphenated string. Nothing here strips the hyphens or
            /// checks its format.
            /// </summary>
            public static string DefaultCoachPhoneNumber => "800-555-0100";

            /// <summary>
            /// Set only by this initializer, not by Init, so a runtime override survives a later
            /// Init call.
            /// </summary>
            public static string VideoTutorials { get; set; } = "Video Tutorials";

            /// <summary>
            /// These service error texts are likewise initializer-only, and Init does not reset
            /// them.
            /// </summary>
            public static string ServiceUndefinedErrorMessage { get; set; } = "Um, this is embarrassing. Something isn't working quite right. Please try again later.";

            public static string ServiceNotReachableErrorMessage { get; set; } = "You’ve got to be connected to the internet to do this. Please connect and try again.";

            /// <summary>
            /// ServicesUnavailableErrorMessage and ServiceResponseEmptyErrorMessage look alike, but
            /// one uses a typographic apostrophe and the other a straight one, so the two texts do
            /// not compare equal.
            /// </summary>
            public static string ServicesUnavailableErrorMessage { get; set; } = "Well, this is embarrassing. Something isn’t working quite right. Please try again later.";

            public static string ServiceUnauthorizedErrorMessage { get; set; } = "This is embarrassing. Something isn't working quite right. Please try again later.";

            public static string ServiceResponseEmptyErrorMessage { get; set; } = "Well, this is embarrassing. Something isn't working quite right. Please try again later.";

            /// <summary>
            /// Same sentence as ServiceUnauthorizedErrorMessage. Because each error kind has its
            /// own property, one can be reworded without affecting the other.
            /// </summary>
            public static string ServiceSerializationErrorMessage { get; set; } = "This is embarrassing. Something isn't working quite right. Please try again later.";

            /// <summary>
            /// The text is "History" although the name says ClubVisits. Like ClubNews, GuestPolicy
            /// and the day-pass texts after it, it is set only by its initializer, so Init leaves a
            /// runtime value in place.
            /// </summary>
            public static string ClubVisits { get; set; } = "History";

            public static string ClubNews { get; set; } = "News";

            public static string GuestPolicy { get; set; } = "Guest Policy";

            public static string PurchaseDayPasses { get; set; } = "Purchase Day Passes";

            public static string DayPasses { get; set; } = "Day Passes";

            /// <summary>
            /// Same text as StrengthTraining but a separate property. It is initializer-only, so
            /// Init leaves it alone.
            /// </summary>
            public static string StrengthTitle { get; set; } = "Strength Training";

            /// <summary>
            /// CreateProfile and CreateCustomProfile are distinct texts that Init assigns at
            /// different points. Changing one leaves the other unchanged.
            /// </summary>
            public static string CreateCustomProfile { get; set; }

            /// <summary>
            /// Has no \n, unlike the multi-line texts above, so any wrapping is left to wherever
            /// the text is shown.
            /// </summary>
            public static string ZoneProfileOverviewDescription { get; set; }

            public static string DoYouKnowYourHeartZones { get; set; }

            /// <summary>
            /// YesReadyToEnter and GuideMe match DoYouKnowYourHeartZones only by their wording, as
            /// YesConfidentKnowAT and GuideMeOneMoreTime match DoYouKnowYourAT. No member here
            /// links a question to its answers.
            /// </summary>
            public static string YesReadyToEnter { get; set; }

            public static string GuideMe { get; set; }

            public static string DoYouKnowYourAT { get; set; }

            public static string YesConfidentKnowAT { get; set; }

            public static string GuideMeOneMoreTime { get; set; }

            public static string EnterAT { get; set; }

            /// <summary>
            /// A short field caption that repeats the end of EnterAT's sentence. The two are
            /// assigned separately, so both need editing to change the term.
            /// </summary>
            public static string PerceivedAT { get; set; }

            public static string Enter { get; set; }

            public static string EnterAgeAndExperience { get; set; }

            public static string EnterAge { get; set; }

            public static string ExperienceLevel { get; set; }

            /// <summary>
            /// ImBeginner, IWorkout2or3times and IWorkout3plusTimes carry their frequency ranges
            /// only as text. Nothing here maps an answer to a level value.
            /// </summary>
            public static string ImBeginner { get; set; }

            public static string IWorkout2or3times { get; set; }

            public static string IWorkout3plusTimes { get; set; }

            public static string EnterZones { get; set; }

            public static string Zone { get; set; }

            public static string AnaerobicThreshold { get; set; }

            public static string HereAreZoneResults { get; set; }

            public static string EnterZoneProfileName { get; set; }

            public static string NameProfile { get; set; }

            public static string ConfirmProfileDelete { get; set; }

            /// <summary>
            /// Init assigns Yes among the zone-profile texts, while No is assigned with the workout
            /// captions. A single Init call restores both.
            /// </summary>
            public static string Yes { get; set; }

            public static string Range { get; set; }

            public static string Bpm { get; set; }

            /// <summary>
            /// Distance, Speed and Pace hold bare measure names with no unit. Units such as Miles
            /// and Bpm are separate texts, so a label with its unit has to be put together from
            /// both.
            /// </summary>
            public static string Distance { get; set; }

            public static string Speed { get; set; }

            public static string Pace { get; set; }

            /// <summary>
            /// The unit is fixed to miles in the text, and nothing here converts or switches units.
            /// </summary>
            public static string Miles { get; set; }

            public static string ProfileCreatedOnStringFormat { get; set; }

            public static string LoginErrorMessage => "Unable to login with Username or Password. Please try again.";
            public static string SomethingWrong => "Something wrong happened while opening file";
            public static string YouWillNeedDownloadPdfReader => "You will need to download a PDF viewer to view content.";
            public static string DownloadPdfReader => "Go here to download Google PDF Reader";
            /// <summary>
            /// Settable and reset by Init, unlike the expression-bodied login, file and PDF texts
            /// just above, which always return their literal.
            /// </summary>
            public static string CannotPlayVideoText { get; set; }

            public static string TrackRoute { get; set; }

            public static string MyRoute { get; set; }

            public static string HRZones { get; set; }

            public static string Map { get; set; }

            public static string Activity { get; set; }

            /// <summary>
            /// HR, MIN and SEC are upper-case abbreviations, separate from HeartRate, Min and the
            /// lower-case units inside EverySecExactNumber and EveryMinExactNumber.
            /// </summary>
            public static string HR { get; set; }

            public static string MIN { get; set; }

            public static string SEC { get; set; }

            public static string Call { get; set; }

            /// <summary>
            /// Runs once, before the first read or write of any non-const member of Strings.
            /// </summary>
            static Strings()
            {
                // Init only assigns properties of this class and reads the KeepScreenActive const.
                // Running it here therefore touches no other type and cannot re-enter this
                // initialiser.
                Init();
            }

            /// <summary>
            /// Callable again to restore the default texts after runtime overrides. Properties
            /// without a setter, or not listed here, keep their current value.
            /// </summary>
            public static void Init()
            {
                // Each assignment below is a literal, an interpolation with Environment.NewLine,
                // or the KeepScreenActive const. None depends on earlier state, so running Init
                // twice gives the same values.
                Steps = "Steps";
                LtBucksLoadingMessage = "Logging into your CYRINO BUCK$ account. This may take up to a minute the first time.";
                SignOutMessage = "Are you sure you want to log out?";
                SignOut = "Log Out";
                Done = "Done";
                Ok = "OK";
                Cancel = "Cancel";

                ScanditApiKey = "YOUR_SCANDIT_API_KEY";
                Settings = "Settings";
                VideoHistory = "Video History";
                InternetFailureMessage = "You have no internet connection.";
                BrowseVideos = "Workout Videos";
                MemberNumberLabel = "Member Number";
                MembershipLevelLabel = "Membership Level";
                VisitorPasses = "Visitor Passes";
                TimePeriod = "Time";
                LifeTimeTrainingTitle = "Training";
                CardioTraningTitle = "Cardio Training";
                Apply = "Apply";
                Workouts = "Workouts";
                Videos = "Videos";
                WorkoutDetails = "Workout Details";
                WorkoutVideo = "Workout Video";
                StrengthWorkouts = "Strength Workouts";

                StrengthTraining = "Strength Training";

                CardioWorkouts = "Cardio Workouts";

                CardioWorkoutsWithHR = "With Heart Rate Tracking";

                CardioWorkoutsWithoutHR = "Without Heart Rate Tracking";

                Exercises = "Exercises";

                // The order {0} then {1} decides which argument is the index and which the total:
                // with arguments 3 and 8, "Exercise {1} of {0}" would read "Exercise 8 of 3".
                ExerciseIndexFormat = "Exercise {0} of {1}";

                ExerciseDetails = "Exercise Details";

                RestForSecondsFormat = "Rest {0} Seconds";
                SetCompleteFormat = "Set {0} Complete";
                Hide = "Hide";
                Previous = "Previous";
                Next = "Next";

                Filter = "Filter";
                FavoriteWorkouts = "Favorite Workouts";
                NoFavoriteWorkouts = "You don't have any favorites.";

                Remove = "Remove";
                CompletedOnFormat = "Completed: {0}";
                
                WorkoutNotes = "Workout notes";

                ExercisesCompleted = "Exercises Completed";

                // Shares its "Set {0}" start with SetCompleteFormat, which adds " Complete"; both
                // take the set number as {0}, so one argument fills either.
                ExerciseSetNameFormat = "Set {0}";

                WorkoutRecap = "Workout Recap";

                // The leading space lets this be appended straight after a number: "12" +
                // StrengthWorkoutRecapReps gives "12 reps". StrengthWorkoutRecapLbs below works
                // the same way.
                StrengthWorkoutRecapReps = " reps";
                
                StrengthWorkoutRecapLbs = " lbs";

                RepeatWorkout = "Repeat Workout";
                
                ConfirmEndWorkout = "Are you sure you want to end your workout?";

                PromptToContinueOrEndWorkoutInProgress = "You have a workout in progress. Would you like to continue to your workout?";
                PromptToSaveCardioWorkoutSession = "Incomplete session was found. Do you want to save it?";

                Continue = "Continue";

                Close = "Close";

                No = "No";

                Save = "Save";

                Delete = "Delete";

                HistoricalWorkouts = "Workout History";
                AllExercisesFormat = "All Exercises ({0})";

                WorkoutHighlights = "Workout Highlights";

                // The \n splits the label onto two lines; Average and Maximum use the same break.
                MinimumHeartRate = "Minimum\nHeart Rate";

                AverageHeartRate = "Average\nHeart Rate";

                MaximumHeartRate = "Maximum\nHeart Rate";

                AverageSpeed = "Average Speed";

                AveragePace = "Average Pace";

                TotalTime = "Total Time";

                WorkoutTimeline = "Workout Timeline";

                WorkoutTimelineIsLoading = "Loading activity results...";

                WorkoutTimelineLoadFailed = "We are sorry, the activity results couldn't be loaded...";

                PromptToRetryInitialSyncTrainingData = "The training data could not be loaded. Please try again later.";

                PromptToRetryUpdateTrainingData = "The training data could not be updated. Please try again later.";

                Return = "Return";

                Retry = "Retry";

                // The \n puts the second sentence on its own line.
                DownloadingTrainingData = "Downloading training data.\nThis may take up to a minute.";

                Overview = "Overview";

                Equipment = "Equipment";

                WorkoutFocus = "Total body";

                // WorkoutDetails is also assigned earlier in Init. This later line decides the
                // value, so keep the two in step.
                WorkoutDetails = "Workout Details";

                // Because the initializer holds the same interpolation, this line changes nothing
                // at startup and only restores the text after a runtime override.
                WorkoutFinishedCongrats = $"Nice Work!{System.Environment.NewLine}You finished your workout.";

                Favorite = "Favorite";

                Unfavorite = "Unfavorite";

                ViewTrainingHistory = "View Workout History";

                WorkoutRecapOptions = "Workout Recap Options";

                // FavoriteWorkouts is also assigned earlier in Init; this later line decides the
                // value.
                FavoriteWorkouts = "Favorite Workouts";

                Edit = "Edit";

                TotalBodyTag = "total body";

                YouDontHaveFavorites = "You don't have any favorites.";

                YouDontHaveHistory = "You haven't completed a workout.";

                FindWorkout = "Find a workout";

                MatchingResultsFormat = "{0} Matching Results";

                ExerciseList = "Exercise List";

                // {0} is the workout count: 24 gives "All Strength Workouts (24)". The cardio text
                // works the same way.
                AllStrengthWorkoutsFormat = "All Strength Workouts ({0})";
                AllCardioWorkoutsFormat = "All Cardio Workouts ({0})";


                NextExercise = "Next Exercise";

                EndWorkout = "End Workout";

                EndSaveWorkout = "End & Save Workout";

                EndWithoutSaveWorkout = "End Without Saving";

                BackToWorkout = "Back to Workout";

                End = "End";

                StartWorkout = "Start Workout";

                Start = "Start";

                Stop = "Stop";

                Pause = "Pause";

                Paused = "Paused";

                TapToResume = "Tap Anywhere to Resume";

                Remaining = "Remaining";

                ExternalDevices = "Heart Rate Monitor";

                PairAHeartRateMonitor = "Find/pair/connect one";

                DeviceDisconnectedNotificationTitle = "Heart Rate Monitor Connection Lost";

                DeviceDisconnectedNotificationContent = "Tap to Reconnect";

                Unlimited = "Unlimited";

                ZoneProfile = "Zone Profile";

                ZoneProfiles = "Zone Profiles";

                CreateProfile = "Create Profile";
                
                PrimaryMuscleLabel = "Primary Muscle:";
                
                FocusMusclesLabel = "Focus Muscles:";
                
                EquipmentLabel = "Equipment:";

                Display = "Display";

                CardioSettingsKeepScreenActive = KeepScreenActive;

                CardioSettingsVolume = "Volume";

                ZoneMotivation = "Zone Motivation";

                AudioCuesHint = "Audio cues to increase or decrease intensity in order to reach your zone target.";

                IntervalIndicator = "Interval Indicator";

                HalfWayThroughZone = "Half-way through zone";

                // A fixed literal with the number in the text, not a format string.
                RemainingSecInZone = "15 sec remaining in zone";

                Types = "Types";

                Off = "Off";

                // No placeholder, unlike EveryMinExactNumber and EverySecExactNumber below.
                EveryMin = "Every min";

                // {0} is the interval: 15 gives "Every 15 sec", and EveryMinExactNumber with 2
                // gives "Every 2 min".
                EverySecExactNumber = "Every {0} sec";

                EveryMinExactNumber = "Every {0} min";

                Min = "Min";

                Max = "Max";

                CardioSettingsGeneralPrompts = "General Prompts";

                Frequency = "Frequency";

                SelectMetabolicProfileInstruction = "Select your metabolic profile";

                ExerciseInformationError = "Unable to find exercise information.";

                // A settable copy of the same text that
                // ExternalWebAppViewModelResources.CreateAccountTitle returns; the two are not
                // linked.
                CreateAccountTitle = "Create Account";

                CreateCustomProfile = "Create a Custom Profile";

                ZoneProfileOverviewDescription = "Accurate heart rate zone profiles are the cornerstone of heart rate training. Crestline recommends you be assessed by a Personal Trainer regularly to keep your zone profiles accurate over time.";

                DoYouKnowYourHeartZones = "Do you already know your detailed heart rate zones?";

                YesReadyToEnter = "Yes, I'm ready to enter them";

                GuideMe = "No, guide me";

                // The inner quotes are escaped, so the text shows "AT" in quotation marks.
                DoYouKnowYourAT = "Do you know what your anaerobic threshold or \"AT\" is?";

                YesConfidentKnowAT = "Yes, I'm confident I know my AT";

                GuideMeOneMoreTime = "No, guide me one more time";

                EnterAT = "Good! Enter your perceived AT:";

                PerceivedAT = "Perceived AT";

                Enter = "Enter";

                EnterAgeAndExperience = "Ok, enter your age and experience and we'll estimate your heart rate profile for you";

                EnterAge = "Enter your age";

                ExperienceLevel = "Experience Level";

                ImBeginner = "I'm a beginner";

                IWorkout2or3times = "I workout 2 - 3 times per week";

                IWorkout3plusTimes = "I workout 3+ times per week";

                EnterZones = "Great! Enter your heart rate zones below.";

                Zone = "Zone";

                AnaerobicThreshold = "Anaerobic Threshold";

                HereAreZoneResults = "Here are your heart rate zone details.";

                EnterZoneProfileName = "Now just name your zone profile to finish.";

                NameProfile = "Profile Name";

                ConfirmProfileDelete = "Are you sure you want to delete this metabolic profile?";

                Yes = "Yes";

                Range = "Range";

                FrequencyPrompts = "Prompts Frequency";

                FrequencyOfPrompts = "Frequency of Prompts";

                PromptTypes = "Prompt Types";

                TypesOfPrompts = "Types of Prompts";

                // {0} is the measure name: String.Format(CurrentFormat, "Pace") gives "Current
                // Pace".
                CurrentFormat = "Current {0}";

                HeartRate = "Heart Rate";

                Bpm = "BPM";

                Distance = "Distance";

                Pace = "Pace";

                Speed = "Speed";

                Miles = "Miles";

                // {0} is appended after "Profile created ". Its formatting is whatever string
                // conversion the argument gets from String.Format.
                ProfileCreatedOnStringFormat = "Profile created {0}";

                CannotPlayVideoText = "You need internet connection to watch the video.";

                TrackRoute = "Track Route";

                MyRoute = "My Route";

                HRZones = "HR Zones";

                Map = "Map";

                Activity = "Activity";

                // Assigned here among the route texts although declared with the training titles.
                // Its position has no effect, because nothing else in Init assigns it.
                WalletButtonTitle = "Add Card To Wallet";

                HR = "HR";
                MIN = "MIN";
                SEC = "SEC";

                Call = "Call";
            }
        }
    }
}
