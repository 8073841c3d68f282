/*
 * Editable manual-entry row for run duration. Each assignment updates the displayed text and then
 * calls the callback passed to the constructor so the owner can react to the new duration.
 */
using System;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.ViewModels.ListItems
{
    public class DurationTaskRunManualEntryListItemViewModel : TaskRunManualEntryListItemViewModel
    {
        private readonly Action _onDurationChanged;
        private TimeSpan _duration;

        public DurationTaskRunManualEntryListItemViewModel(Action onDurationChanged) 
            : base(TaskRunManualEntryType.Duration, true)
        {
            _onDurationChanged = onDurationChanged;
        }

        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                // A zero or negative duration shows as empty; otherwise TimeSpan's default format
                // is used, so 1 hour 5 minutes 30 seconds shows as "01:05:30".
                DisplayValue = value.TotalSeconds > 0
                    ? _duration.ToString()
                    : string.Empty;
                _onDurationChanged?.Invoke();
            }
        }
    }
}
