/*
 * Manual-entry row for the date of a run, editable and starting at today's date with the time cut
 * off. Setting Date also updates the displayed text.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.ViewModels.ListItems
{
    public class DateTaskRunManualEntryListItemViewModel : TaskRunManualEntryListItemViewModel
    {
        private DateTime _date;

        public DateTaskRunManualEntryListItemViewModel()
            : base(TaskRunManualEntryType.Date, true)
        {
            Date = DateTime.Now.Date;
        }

        public DateTime Date
        {
            get => _date;
            set
            {
                // The time of day is dropped; the display uses a fixed month/day/two-digit-year
                // pattern with the invariant culture, so the separators are slashes whatever the
                // device locale.
                _date = value.Date;
                DisplayValue = _date.ToString("MM/dd/yy", CultureInfo.InvariantCulture);
            }
        }
    }
}
