/*
 * Shows a list of prompt frequency choices and stores the one picked. Initialize builds one item
 * per value from the settings service's FrequencyIntervals, marking items equal to the stored
 * FrequencyInterval as selected. A pick arrives either through an item's own Select command, which
 * publishes an item-selected message that the constructor's subscription routes here, or through
 * this view model's Select command. Both paths end in OnItemSelected, which clears all flags,
 * marks the item, writes its Value back to settings and publishes
 * ExerciseSettingsFrequencyMessage. OnFinished removes the subscription.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings
{
    [BottomNavigation(TabBarType.Training)]
    public class ExerciseSettingsFrequencyViewModel : AlbevanViewModel<ExerciseSettingsFrequencyViewModel.ExerciseSettingsFrequencyParametr>
    {
        #region Constants

        public class ExerciseSettingsFrequencyParametr : AlbevanViewModelParameter
        {
            public bool IsMenuDisabled { get; set; }
        }

        #endregion

        #region Fields

        private readonly IMvxMessenger _messenger;
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// Kept so OnFinished can remove the subscription made in the constructor.
        /// </summary>
        private readonly MvxSubscriptionToken _onItemSelectedSubscriptionToken;

        private List<ExerciseSettingsFrequencyItemViewModel> _intervals;

        private bool _isMenuDisabled;

        #endregion

        #region Properties

        public virtual XStyle TableRowActiveStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Green,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14f
        };

        public virtual XColor ImageColor { get; } = AppRes.ColorGuide.Green;

        #endregion

        #region Construct

        public ExerciseSettingsFrequencyViewModel(IMvxMessenger messenger, ISettingsService settingsService)
        {
            _settingsService = settingsService;

            AnalyticsTitle = "Prompts Frequency";
            DisplayTitle = "Prompts Frequency";

            _messenger = messenger;
            // Every item-selected message published on this messenger reaches OnItemSelected,
            // which is how taps on the rows' own Select commands reach this view model.
            _onItemSelectedSubscriptionToken = _messenger.Subscribe<ExerciseSettingsFrequencyItemSelectedMessage>(OnItemSelected);
        }

        #endregion

        #region Publics

        public override Task Initialize()
        {
            // Parameter is supplied at navigation; the flag is copied into a bindable property for
            // the view.
            IsMenuDisabled = Parameter.IsMenuDisabled;

            // The stored setting is compared with each interval value below, so only items whose
            // Value equals it start selected; if no value matches, none is.
            var selectedIndex = _settingsService.FrequencyInterval;
            var intervals = new List<ExerciseSettingsFrequencyItemViewModel>();
            foreach (var interval in _settingsService.FrequencyIntervals)
            {
                // Each item gets the shared messenger so its Select command publishes to the
                // subscription made in the constructor.
                intervals.Add(new ExerciseSettingsFrequencyItemViewModel(_messenger)
                {
                    Value = interval,
                    Name = CreateTitle(interval),
                    IsSelected = interval == selectedIndex
                });
            }
            // The whole list is assigned at once so a single change notification refreshes the
            // bound list.
            Intervals = intervals;
            return base.Initialize();
        }

        #endregion

        #region Routing/navigation

        public List<ExerciseSettingsFrequencyItemViewModel> Intervals
        {
            get
            {
                return _intervals;
            }

            set
            {
                _intervals = value;
                RaisePropertyChanged(() => Intervals);
            }
        }

        public bool IsMenuDisabled
        {
            get
            {
                return _isMenuDisabled;
            }

            set
            {
                _isMenuDisabled = value;
                RaisePropertyChanged(() => IsMenuDisabled);
            }
        }

        /// <summary>
        /// A new command is built on every read; it bypasses the messenger and calls the selection
        /// logic directly with the bound item.
        /// </summary>
        public ICommand Select => new AlbevanCommand<ExerciseSettingsFrequencyItemViewModel>(OnItemSelected);

        private void OnItemSelected(ExerciseSettingsFrequencyItemSelectedMessage message)
        {
            OnItemSelected(message.Model);
        }

        /// <summary>
        /// Clears every flag first so only the picked item stays selected, then saves its Value and
        /// announces the choice; Intervals must already have been filled by Initialize.
        /// </summary>
        private void OnItemSelected(ExerciseSettingsFrequencyItemViewModel itemModel)
        {
            foreach (var item in Intervals)
            {
                item.IsSelected = false;
            }

            itemModel.IsSelected = true;

            _settingsService.FrequencyInterval = itemModel.Value;

            // Subscribers read the item's display Name through the message's Interval property.
            _messenger.Publish(new ExerciseSettingsFrequencyMessage(itemModel));
        }

        #endregion

        #region Privates

        /// <summary>
        /// Builds display text for an interval given in seconds.
        /// </summary>
        public static string CreateTitle(int i)
        {
            // Zero or negative values mean prompts are turned off.
            if (i <= 0)
            {
                return AppRes.Strings.Off;
            }

            // Below a minute the count stays in seconds, e.g. 30 formats EverySecExactNumber with
            // 30.
            if (i < 60)
            {
                return string.Format(AppRes.Strings.EverySecExactNumber, i);
            }

            // Exactly one minute has its own wording without a number.
            if (i == 60)
            {
                return AppRes.Strings.EveryMin;
            }
            // Decimal division keeps fractions: 90 gives 1.5 and 120 gives 2 for
            // EveryMinExactNumber.
            return string.Format(AppRes.Strings.EveryMinExactNumber, (decimal)i / 60);

        }

        #endregion

        #region Dispose

        public override void OnFinished()
        {
            base.OnFinished();


            // Unsubscribing stops the messenger from calling back into a finished view model.
            if (_onItemSelectedSubscriptionToken != null)
            {
                _messenger.Unsubscribe<ExerciseSettingsFrequencyItemSelectedMessage>(_onItemSelectedSubscriptionToken);
            }
        }

        #endregion
    }
}
