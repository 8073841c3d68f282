/*
 * Hands a single CalendarEvent to a calendar and returns nothing.
 */
namespace CYRINO.Health.Core.Services.Calendar
{
    public interface ICalendarService
    {
        void AddEventToCalendar(CalendarEvent calendarEvent);
    }
}
