/*
 * Editable manual-entry row for run distance in miles. Each assignment updates the displayed text
 * and then calls the callback passed to the constructor, which lets the owner react to the new
 * distance.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.ViewModels.ListItems
{
    public class DistanceTaskRunManualEntryListItemViewModel : TaskRunManualEntryListItemViewModel
    {
        private readonly Action _onDistanceChanged;
        private float _distanceMiles;

        public DistanceTaskRunManualEntryListItemViewModel(Action onDistanceChanged) 
            : base(TaskRunManualEntryType.Distance, true)
        {
            _onDistanceChanged = onDistanceChanged;
        }

        public float DistanceMiles
        {
            get => _distanceMiles;
            set
            {
                _distanceMiles = value;
                // Zero or negative distances show an empty string, which lets the base class show
                // its placeholder on Android; 3.5 shows as "3.5 mi" with a dot decimal separator
                // under the invariant culture.
                DisplayValue = value > 0
                    ? $"{_distanceMiles.ToString(CultureInfo.InvariantCulture)} mi"
                    : string.Empty;
                // The callback runs on every assignment, even an unchanged value, and may be null.
                _onDistanceChanged?.Invoke();
            }
        }
    }
}
