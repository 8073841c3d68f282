/*
 * Drives a multi-step health questionnaire. Start turns the cached form fields into one step view
 * model per question, sets aside the party id field, and pre-fills answers from any state given to
 * ReloadState. Step indexes ProfileSteps; the next and previous commands and back handling move
 * it, and RiseStepChangedEvents refreshes every bound property. On the last step, the next command
 * submits a list headed by the party id field and, on success, replaces this screen with the
 * summary. SaveState and ReloadState round-trip the current step and each step's chosen answer
 * titles as nested JSON, and ReloadState must run before Start for the answers to be applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using CYRINO.Health.Core.Enums;
using ALBEVAN.HealthAssessment.DTO;
using ALBEVAN.HealthAssessment.DTO.Enums;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels
{
    public class HealthAssessmentViewModel : AlbevanViewModel
    {

        public List<StepHealthAssessmentViewModel> ProfileSteps
        {
            get; set;
        }

        public bool IsResume
        {
            get; set;
        }

        /// <summary>
        /// Filled during Start from the form field labelled partyId and sent as the first entry of
        /// the submitted list.
        /// </summary>
        readonly ALBEVAN.HealthAssessment.DTO.Field _partiId = new ALBEVAN.HealthAssessment.DTO.Field();

        private readonly IHealthAssessmentDataManager _HADataManager;
        private readonly IMembershipService _membershipService;
        /// <summary>
        /// Holds one JSON string per step, indexed like ProfileSteps; it stays empty unless
        /// ReloadState ran.
        /// </summary>
        private List<string> _reloadState = new List<string>();

        public HealthAssessmentViewModel(IHealthAssessmentDataManager healthAssessmentDataManager, IMembershipService membershipService)
        {
            _HADataManager = healthAssessmentDataManager;
            _membershipService = membershipService;
            DisplayTitle = "Health Assessment";
            AnalyticsTitle = DisplayTitle;
        }

        public override async void Start()
        {
            base.Start();
            // The loader stays on while the steps are built and the first step's source loads;
            // through the ShowBlockingLoader checks it also disables the navigation buttons.
            ShowBlockingLoader = true;

            var fields = _HADataManager.GetCachedQuestionnaireForm();
            var models = new List<StepHealthAssessmentViewModel>();

            var i = 0;
            foreach (var field in fields)
            {
                // The party id field produces no step and does not advance i, so step indexes stay
                // contiguous. Its value is replaced with the current member's party id as a
                // string.
                if (field.Label == "partyId")
                {
                    _partiId.Id = field.ServerId;
                    _partiId.Label = field.Label;
                    _partiId.Type = field.Type;
                    _partiId.Value = new Dictionary<string, object>{{"partyId", _membershipService.CurrentMember.PartyId.ToString()}};
                    continue;
                }

                // Steps without saved state start with an empty JSON array; for example, with
                // three saved entries, step index 3 and later get "[]".
                string answerInJsonFormat = "[]";
                if (_reloadState.Count > i)
                {
                    answerInJsonFormat = _reloadState[i];
                }
                var model = new StepHealthAssessmentViewModel(field, i, answerInJsonFormat, new WeakReference<HealthAssessmentViewModel>(this));
                models.Add(model);
                i++;
            }
            ProfileSteps = new List<StepHealthAssessmentViewModel>(models);
            // Only the current step's source is loaded here, and Step may already have been set by
            // ReloadState; this requires at least one step and Step within range.
            await CurrentModel.UpdateSourceAsync();
            RaisePropertyChanged(() => ProfileSteps);
            RiseStepChangedEvents();
            ShowBlockingLoader = false;
        }

        public string Title
        {
            get
            {
                // Step is zero-based, so Step 0 of five steps reads Step 1 of 5.
                return string.Format("Step {0} of {1}", Step + 1, ProfileSteps.Count);
            }
        }

        int _step;
        public int Step
        {
            get { return _step; }

            set 
            { 
                _step = value;
                RaisePropertyChanged("Step");
            }
        }
        public StepHealthAssessmentViewModel CurrentModel
        {
            get
            {
                // Throws if ProfileSteps is null or Step is outside its range, so this is read
                // only after Start has built the steps.
                return ProfileSteps[Step];
            }
        }

        public bool IsBackNavButtonEnabled
        {
            get
            {
                return !ShowBlockingLoader;
            }
        }

        public bool CanGoToPreviousStep
        {
            get
            {
                return !ShowBlockingLoader && Step > 0;
            }
        }

        public bool IsNextStepButtonEnabled
        {
            get
            {
                // These three flags are computed rather than stored, so bindings see new values
                // only after RaiseNavigationStateEvents raises them.
                return !ShowBlockingLoader && CurrentModel.NextEnabled;
            }
        }

        public void RaiseNavigationStateEvents()
        {
            RaisePropertyChanged(() => CanGoToPreviousStep);
            RaisePropertyChanged(() => IsBackNavButtonEnabled);
            RaisePropertyChanged(() => IsNextStepButtonEnabled);
        }

        ICommand _prevCommandClicked;
        public ICommand PrevCommandClicked
        {
            get
            {
                return _prevCommandClicked ??
                       (_prevCommandClicked =
                        new AlbevanCommand(() =>
                        {

                            // On the first step, or while the loader shows, the button closes the
                            // screen directly instead of stepping back, with no confirmation
                            // prompt.
                            if (CanGoToPreviousStep)
                            {
                                GoToPreviousStep();

                            }
                            else
                            {
                                NavigationService.Close(this);
                            }

                        }));
            }
        }

        public void RiseStepChangedEvents()
        {
            // Analytics receives the zero-based step, so the first page is tracked as Health
            // Assessment Step 0.
            TrackStep(Step);
            RaisePropertyChanged(() => Next);
            RaisePropertyChanged(() => Title);
            RaisePropertyChanged(() => DisplayTitle);
            RaisePropertyChanged(() => Step);
            RaisePropertyChanged(() => CurrentModel);
            RaisePropertyChanged(() => Title);
            // The current step refreshes its own bindings before the navigation flags are raised.
            ProfileSteps[Step].RiseStepChangedEvents();
            RaiseNavigationStateEvents();
        }

        private bool GoToNextStep()
        {
            // Advances only when a later step exists and the current step allows moving on;
            // otherwise it returns false and leaves Step unchanged.
            if (Step + 1 < ProfileSteps.Count && CurrentModel.NextEnabled)
            {
                Step++;
                // After the increment, CurrentModel already refers to the new step, so that step
                // refreshes before the screen-wide events run.
                CurrentModel.RiseStepChangedEvents();
                RiseStepChangedEvents();
                return true;
            }
            return false;
        }

        ICommand _nextCommandClicked;
        [JsonIgnore]
        public ICommand NextCommandClicked
        {
            get
            {
                return _nextCommandClicked ??
                       (_nextCommandClicked =
                        new AlbevanAsyncCommand(async () =>
                        {
                            // Returns without doing anything when the current step's answers do
                            // not allow moving on.
                            if (!CurrentModel.NextEnabled)
                                return;

                            if ((Step + 1) == ProfileSteps.Count)
                            {
                                // Ignores further submits while a submit's loader is showing.
                                if (ShowBlockingLoader) return;

                                // The party id field comes first, followed by each step's post in
                                // step order.
                                var model = new List<Field>{_partiId};
                                model.AddRange(ProfileSteps.Select(step =>
                                {
                                    return step.GetFormPost();
                                }));
                                this.ShowBlockingLoaderWithMessage(true, "Coach Morgan is putting together your recommendations. One moment!");
                                var status = await _HADataManager.SaveQuestionnaireResultsAsync(_membershipService.CurrentMember.PartyId, model);
                                // The loader is hidden once the save returns, whatever the status.
                                this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                                // On success the summary replaces this screen; any other status
                                // goes to the shared failure handling, and the user stays on the
                                // last step.
                                if (status == NetworkStatus.Success)
                                {
                                    await NavigationService.Replace<HealthAssessmentSummaryViewModel>(GetType());
                                }
                                else
                                {
                                    await this.DefaultHandlingOnFailedResponse(status);
                                }
                            }
                            else
                            {
                                GoToNextStep();
                            }
                        }));
            }
        }

        private void TrackStep(int step)
        {
            Analytics.TrackView($"Health Assessment Step {step}", null);
        }

        public SavedState SaveState()
        {
            // ListAnswers is a JSON array of strings, each itself a JSON array of the titles of
            // elements with IsValueSet; for example, two steps answered Yes and nothing give
            // ["[\"Yes\"]","[]"].
            return new SavedState
            {
                CurrentStep = Step,
                ListAnswers = JsonConvert.SerializeObject(ProfileSteps.Select((StepHealthAssessmentViewModel x) => JsonConvert.SerializeObject(x.Elements.Where((BaseHAItem e) => e.IsValueSet).Select(i => i.Title).ToList())).ToList()),
            };
        }

        public void ReloadState(SavedState savedState)
        {
            // Only stores the values, which Start later reads, so this must be called before
            // Start; the Step setter raises only Step and none of the other step events.
            Step = savedState.CurrentStep;
            _reloadState = JsonConvert.DeserializeObject<List<string>>(savedState.ListAnswers);
        }

        public class SavedState
        {
            public int CurrentStep { get; set; }

            public string ListAnswers { get; set; }
        }

        public override async Task<bool> OnBackPressed()
        {
            // On iOS, back steps to the previous question when possible; other platforms fall
            // through to the loader check and the exit prompt.
            if (AppRes.Platform == PlatformType.iOS && CanGoToPreviousStep)
            {
                GoToPreviousStep();
                return true;
            }

            if (ShowBlockingLoader)
            {
                // Returning true while loading consumes the back press, so nothing happens.
                return true;
            }

            var confirmed = await AlertDialogService.ShowConfirmationDialog(null, "Your responses will not be saved", "Exit", "Cancel");
            // If the user cancels, true is returned and the press is consumed; if they confirm,
            // the result of closing this screen is returned.
            return !confirmed || await NavigationService.Close(this);
        }

        private void GoToPreviousStep()
        {
            // Callers check CanGoToPreviousStep first, which keeps Step at 0 or above.
            Step--;
            RiseStepChangedEvents();
        }

        public string Back
        {
            get
            {
                return AppRes.PlatformValue(nameof(Back), "BACK");
            }
        }

        public string Next
        {
            get
            {
                // The last step shows SUBMIT, matching the submit branch of NextCommandClicked;
                // for example, with 4 steps, Step 3 gives SUBMIT.
                return Step + 1 < ProfileSteps.Count ? AppRes.PlatformValue(nameof(Next), "NEXT") : "SUBMIT";
            }
        }

        /// <summary>
        /// A new style object is built on every read.
        /// </summary>
        public XStyle NavigationTextStyle => new XStyle
        {
            Text = AppRes.ColorGuide.GrayAction,
            Text_Pressed = AppRes.ColorGuide.GrayAction,
            Text_Disabled = AppRes.ColorGuide.GrayActionDisabled,
            Size = 14f,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
        };

        public XStyle HeaderTextStyle => new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Gray11,
            Size = 14f,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
        };
    }
}
