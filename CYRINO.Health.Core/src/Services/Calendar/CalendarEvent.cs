using System;

namespace CYRINO.Health.Core.Services.Calendar
{
    /// <summary>
    /// An event handed to the platform calendar.
    /// </summary>
    public class CalendarEvent
    {
        public string Title { get; set; }
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool AllDay { get; set; }
    }
}
