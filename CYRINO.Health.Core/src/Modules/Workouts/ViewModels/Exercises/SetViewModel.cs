/*
 * Drives one row of an exercise's set list: it holds the set's number, reps and weight, swaps
 * fixed XStyle objects to show the row as active, inactive or completed, and runs a rest countdown
 * once the set is completed. Editing reps or weight activates the row and pushes it to the owning
 * ExerciseTrackingViewModel, which is reached only through a WeakReference, so every parent call
 * is skipped once that object is gone. Completing a set starts the rest timer, then asks the
 * parent to stop rest sets, activate the next set and update this one. The countdown is a
 * background loop ticking about once a second, and it can be stopped, or paused and resumed with
 * the paused wall-clock time credited. The loop and the public rest methods share _secondsRested,
 * RestVisible and _isRestCompleted.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises
{
    public class SetViewModel : AlbevanViewModel
    {
        /// <summary>
        /// Defaults to -1 when the constructor is given no id.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Full scale for RestCurrent: progress runs from 0 to 100 on Android and from 0 to 1
        /// elsewhere.
        /// </summary>
        private readonly float _maxValue = AppRes.Platform == PlatformType.Android ? 100 : 1;
        /// <summary>
        /// Holds the running countdown task; nothing in this class awaits or inspects it.
        /// </summary>
        private Task _restTask;
        /// <summary>
        /// True once the rest countdown has reached its end, and set immediately for sets built as
        /// completed; while true, RestText shows the set-complete label instead of a countdown.
        /// </summary>
        private bool _isRestCompleted;
        /// <summary>
        /// default(DateTime) means "not paused"; ResumeRest does nothing while it holds that value.
        /// </summary>
        private DateTime _timeRestPaused;
        /// <summary>
        /// Whole seconds of rest counted so far; it is advanced by the loop, by ResumeRest, and
        /// jumped to RestTotal by StopRest.
        /// </summary>
        private int _secondsRested;
        /// <summary>
        /// Every use casts Target with as/is, so a collected parent turns DeleteSet, UpdateSet and
        /// the other parent calls into no-ops.
        /// </summary>
        private readonly WeakReference _parent;
        #region Properties

        private int _set;
        public int Set
        {
            get => _set;
            set
            {
                _set = value;
                RaisePropertyChanged(() => Set);
                // Keeps the completed label in step with the set number, e.g. after the parent
                // renumbers sets; a running countdown label is left alone.
                if (_isRestCompleted)
                    RestText = GetTextForSetComplete();
            }
        }

        private int _reps;
        public int Reps
        {
            get => _reps;
            set
            {
                _reps = value;
                RaisePropertyChanged(() => Reps);
                // This style lasts only when Activate returns early for a completed set; otherwise
                // Activate replaces it with TrainingInputActiveStyle right away.
                RepsStyle = TrainingInputStyle;
                Activate();
                // Runs after Activate, so the parent receives the set with its new reps and styles
                // already applied.
                Update();
            }
        }

        public string RepsString
        {
            get => Reps.ToString();
            set
            {
                // Unparsable text such as "abc" falls to the else branch, which re-enters this
                // setter with "0"; that sets Reps to 0, and RepsString is raised twice.
                if (int.TryParse(value, out var v))
                    Reps = v;
                else
                    RepsString = "0";
                RaisePropertyChanged(() => RepsString);
            }
        }

        private int _weight;
        public int Weight
        {
            get => _weight;
            set
            {
                // Behaves like the Reps setter: it restyles, activates this row, then pushes the
                // change to the parent.
                _weight = value;
                RaisePropertyChanged(() => Weight);
                WeightStyle = TrainingInputStyle;
                Activate();
                Update();
            }
        }

        public string WeightString
        {
            get => Weight.ToString();
            set
            {
                if (int.TryParse(value, out var v))
                    Weight = v;
                else
                    WeightString = "0";
                RaisePropertyChanged(() => WeightString);
            }
        }

        private bool _isCompleted;

        public bool IsCompleted
        {
            get => _isCompleted;
            set
            {
                _isCompleted = value;
                RaisePropertyChanged(() => IsCompleted);
            }
        }

        /// <summary>
        /// The XStyle properties below are built once per instance and never change; the methods
        /// switch SetStyle, RepsStyle, WeightStyle and RestTextStyle between them.
        /// </summary>
        public XStyle TrainingButtonDeleteStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Background = AppRes.ColorGuide.BrandDanger,
            Background_Pressed = AppRes.Styles.CalculateClickableColor(AppRes.ColorGuide.BrandDanger),
            Background_Disabled = AppRes.ColorGuide.BrandDanger,
            Font = FontType.System_Regular,
            Size = 16
        };

        public XStyle Caption2DarkStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        public XStyle TrainingInputStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,

            BorderColor = AppRes.ColorGuide.Gray4,
            BorderColor_Pressed = AppRes.ColorGuide.Gray4,
            BorderColor_Disabled = AppRes.ColorGuide.Gray4,

            BorderWidth = 1,
            BorderRadius = 5,

            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray7,

            Font = FontType.System_Regular,
            Size = 14
        };

        /// <summary>
        /// Differs from TrainingInputActiveStyle only by a lighter Gray9 border and Gray5 text.
        /// </summary>
        public XStyle TrainingInputInactiveStyle { get; } = new XStyle
        {
            BorderColor = AppRes.ColorGuide.Gray9,
            BorderColor_Pressed = AppRes.ColorGuide.Gray9,
            BorderColor_Disabled = AppRes.ColorGuide.Gray9,

            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray5,

            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,

            BorderWidth = 1,
            BorderRadius = 5,

            Font = FontType.System_Regular,
            Size = 14
        };

        public XStyle TrainingInputActiveStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray5,

            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,

            BorderColor = AppRes.ColorGuide.Gray4,
            BorderColor_Pressed = AppRes.ColorGuide.Gray4,
            BorderColor_Disabled = AppRes.ColorGuide.Gray4,

            BorderWidth = 1,
            BorderRadius = 5,

            Font = FontType.System_Regular,
            Size = 14
        };

        /// <summary>
        /// BorderRadius 11 rounds the set-number badge; active and inactive differ only in
        /// background colour.
        /// </summary>
        public XStyle TrainingSetCircleActiveStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Gray4,
            Background_Pressed = AppRes.ColorGuide.Gray4,
            Background_Disabled = AppRes.ColorGuide.Gray4,
            BorderRadius = 11,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 12
        };

        public XStyle TrainingSetCircleInactiveStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Gray9,
            Background_Pressed = AppRes.ColorGuide.Gray9,
            Background_Disabled = AppRes.ColorGuide.Gray9,
            BorderRadius = 11,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 12
        };

        public XStyle Caption2Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        public XStyle Caption2WhiteStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        public XStyle Caption2Light { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray7,
            Text_Pressed = AppRes.ColorGuide.Gray7,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        private XStyle _setStyle;
        public XStyle SetStyle
        {
            get => _setStyle;
            set
            {
                _setStyle = value;
                RaisePropertyChanged(() => SetStyle);
            }
        }

        private XStyle _repsStyle;
        public XStyle RepsStyle
        {
            get => _repsStyle;
            set
            {
                _repsStyle = value;
                RaisePropertyChanged(() => RepsStyle);
            }
        }

        private XStyle _weightStyle;
        public XStyle WeightStyle
        {
            get => _weightStyle;
            set
            {
                _weightStyle = value;
                RaisePropertyChanged(() => WeightStyle);
            }
        }

        private XStyle _restTextStyle;

        public XStyle RestTextStyle
        {
            get => _restTextStyle;
            set
            {
                _restTextStyle = value;
                RaisePropertyChanged(() => RestTextStyle);
            }
        }

        private string _restText;
        public string RestText
        {
            get => _restText;
            set
            {
                _restText = value;
                RaisePropertyChanged(() => RestText);
            }
        }

        private float _restCurrent;

        /// <summary>
        /// Progress value scaled to _maxValue, e.g. 15 of 60 seconds gives 25 on Android and 0.25
        /// elsewhere.
        /// </summary>
        public float RestCurrent
        {
            get => _restCurrent;
            set
            {
                _restCurrent = value;
                RaisePropertyChanged(() => RestCurrent);
            }
        }

        private int _restTotal;

        public int RestTotal
        {
            get => _restTotal;
            set
            {
                _restTotal = value;
                RaisePropertyChanged(() => RestTotal);
            }
        }

        private bool _restVisible;

        public bool RestVisible
        {
            get => _restVisible;
            set
            {
                _restVisible = value;
                RaisePropertyChanged(() => RestVisible);
            }
        }
        #endregion

        /// <summary>
        /// Both commands are assigned once in the constructor.
        /// </summary>
        public ICommand Complete { get; private set; }
        public ICommand Delete { get; private set; }

        public SetViewModel(WeakReference parent, int restTotal = 0, int set = 1, int reps = 0, int weight = 0, int id = -1, bool isCompleted = false)
        {
            _parent = parent;
            Id = id;
            Set = set;
            // Backing fields are written directly so construction skips the Reps/Weight setters,
            // which would activate the row and call the parent before it is set up.
            _reps = reps;
            _weight = weight;
            _isCompleted = isCompleted;

            // Must be set before SetStylesBasedForInitState, which formats RestTotal into the rest
            // label.
            RestTotal = restTotal;

            SetStylesBasedForInitState();

            Complete = new AlbevanCommand(CompleteSet);
            // Uses the captured constructor argument, which is the same WeakReference held in
            // _parent.
            Delete = new AlbevanCommand(() => 
            {
                (parent.Target as ExerciseTrackingViewModel)?.DeleteSet(this);
            });
        }

        /// <summary>
        /// A completed set is treated as fully rested and shows the set-complete label in dark
        /// text; an open set shows the full rest length in light text. Both start with inactive
        /// styles, so no row is active until one is edited.
        /// </summary>
        private void SetStylesBasedForInitState()
        {
            if (IsCompleted)
            {
                _isRestCompleted = true;

                SetStyle = TrainingSetCircleInactiveStyle;
                RepsStyle = TrainingInputInactiveStyle;
                WeightStyle = TrainingInputInactiveStyle;

                RestTextStyle = Caption2DarkStyle;
                RestText = GetTextForSetComplete();
            }
            else
            {
                RestText = string.Format(AppRes.Strings.RestForSecondsFormat, RestTotal);

                RestTextStyle = Caption2Light;
                SetStyle = TrainingSetCircleInactiveStyle;
                RepsStyle = TrainingInputInactiveStyle;
                WeightStyle = TrainingInputInactiveStyle;
            }
        }

        #region Complete

        private void CompleteSet()
        {
            // Tracked before the guard, so repeated taps on an already completed set are still
            // reported.
            AnalyticsEx.TrackAction("Set Completed", AnalyticsTitle);
            if (IsCompleted) return;
            IsCompleted = true;

            SetStyle = TrainingSetCircleInactiveStyle;
            RepsStyle = TrainingInputInactiveStyle;
            WeightStyle = TrainingInputInactiveStyle;

            // The rest starts before the parent calls, so the timer is already visible when the
            // parent reacts.
            StartRest();

            if (_parent.Target is ExerciseTrackingViewModel vm)
            {
                vm.StopRestSets(this);
                // IsCompleted is already true here, so any later Activate on this set returns
                // early and cannot take the active styles back.
                vm.ActivateNextSet(this);

                vm.UpdateSet(this);
            }
        }

        /// <summary>
        /// _secondsRested is not reset here; the countdown continues from its stored count, which
        /// is 0 for a set that has never rested.
        /// </summary>
        public void StartRest()
        {
            AnalyticsEx.TrackAction("Start Rest Timer", AnalyticsTitle);
            _isRestCompleted = false;
            RestCurrent = 0;
            RestVisible = true;
            RestTextStyle = Caption2WhiteStyle;
            DoRest();
        }

        private void DoRest()
        {
            // Tokens are looked up by the name "DoRest", and StopRest and PauseRest cancel through
            // that same name.
            var token = TokensController.GetCToken(nameof(DoRest));
            try
            {
                _restTask = Task.Run(
                    async () =>
                    {
                        // Each pass is one second of rest. With RestTotal 0 the loop runs once:
                        // the division is skipped, the set-complete text is shown, it waits about
                        // a second, and then it exits.
                        while (_secondsRested <= RestTotal)
                        {
                            // Skipping second 0 leaves RestCurrent at the 0 set by StartRest and
                            // avoids dividing by RestTotal when that is 0.
                            if (_secondsRested != 0)
                                RestCurrent = _maxValue * _secondsRested / RestTotal;

                            // The label switches to set-complete on the last pass, but the loop
                            // still waits one more tick before leaving and calling StopRest.
                            if (_secondsRested == RestTotal)
                            {
                                RestText = GetTextForSetComplete();
                                _isRestCompleted = true;
                            }
                            else
                            {
                                RestText = string.Format(AppRes.Strings.RestForSecondsFormat, RestTotal - _secondsRested);
                            }

                            // Ten 97 ms waits make a tick of about 0.97 s, so a cancel takes
                            // effect within about 97 ms, not at the end of a full second.
                            for (var i = 0; i < 10; i++)
                            {
                                await Task.Delay(97);
                                // Returning on cancel skips both the increment and StopRest, so
                                // the partial second is not counted and RestVisible stays true,
                                // which is what lets ResumeRest continue a paused rest.
                                if (token.IsCancellationRequested) 
                                    return;
                            }

                            _secondsRested++;
                        }

                        StopRest();
                    }, token);
            }
            catch (TaskCanceledException e)
            {
                Logger.Debug($"Task DoRest was canceled: {e}");
            }
            catch (Exception e)
            {
                Logger.Error($"DoRest failed with exception: {e}");
            }
        }

        public void StopRest()
        {
            try
            {
                TokensController.CancelCToken(nameof(DoRest));
            }
            catch
            {
                Logger.Debug($"{GetType().Name}: operation has been already completed. No need for cancel");
            }

            // Returns when no rest is showing, so a second StopRest, or one on a set that never
            // rested, only cancels the token.
            if (!RestVisible) return;

            // Pinning the count to RestTotal marks the rest as done for any later check of
            // _secondsRested.
            _secondsRested = RestTotal;
            _isRestCompleted = true;

            RestVisible = false;
            RestText = GetTextForSetComplete();
            RestTextStyle = Caption2DarkStyle;
        }

        /// <summary>
        /// RestVisible is left true and the time is recorded; the loop notices the cancel within
        /// one 97 ms wait.
        /// </summary>
        public void PauseRest()
        {
            if (!RestVisible) return;

            _timeRestPaused = DateTime.Now;

            try
            {
                TokensController.CancelCToken(nameof(DoRest));
            }
            catch
            {
                Logger.Debug($"{GetType().Name}: operation has been already completed. No need for cancel");
            }
        }

        public void ResumeRest()
        {
            // Requires a rest still on screen and a recorded pause, so calling it without an
            // earlier PauseRest does nothing.
            if (!RestVisible || _timeRestPaused == default(DateTime)) return;

            var res = (DateTime.Now - _timeRestPaused).TotalSeconds;

            // Example: with 20 seconds rested and a pause of 12.6 s, 13 is added to make 33; with
            // RestTotal 30 the rest ends at once, and with RestTotal 60 the loop restarts at
            // second 33.
            _secondsRested += (int) Math.Round(res);
            _timeRestPaused = default(DateTime);

            if (_secondsRested >= RestTotal)
            {
                StopRest();
            }
            else
            {
                DoRest();
            }
        }

        #endregion Complete

        private string GetTextForSetComplete()
        {
            return string.Format(AppRes.Strings.SetCompleteFormat, Set);
        }

        public void Activate()
        {
            // A completed set never becomes active again, and the other rows are not deactivated
            // either.
            if (IsCompleted) return;

            var sets = (_parent.Target as ExerciseTrackingViewModel)?.Sets;
            // Every set in the parent list, this one included, is reset to inactive first, which
            // leaves this set as the one with active styles.
            sets?.ForEach(s => s.Deactivate());

            SetStyle = TrainingSetCircleActiveStyle;
            RepsStyle = TrainingInputActiveStyle;
            WeightStyle = TrainingInputActiveStyle;
        }

        /// <summary>
        /// Applies to completed sets as well; their styles are already the inactive ones.
        /// </summary>
        public void Deactivate()
        {
            SetStyle = TrainingSetCircleInactiveStyle;
            RepsStyle = TrainingInputInactiveStyle;
            WeightStyle = TrainingInputInactiveStyle;
        }

        /// <summary>
        /// Lets the parent store the edited reps or weight; nothing happens if the parent has been
        /// collected.
        /// </summary>
        private void Update()
        {
            (_parent.Target as ExerciseTrackingViewModel)?.UpdateSet(this);
        }
    }
}
