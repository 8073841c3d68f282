/*
 * Adds an event to the device calendar by handing an insert intent to an installed calendar app,
 * once the calendar permission is held. AddEventToCalendar checks the permission and, if it is
 * missing, requests it, then calls TryOpenCalendar. TryOpenCalendar builds the intent with
 * GetCalendarIntent and uses IsAppropriateAppExist to choose between launching it and offering a
 * store search. Each problem the user must act on ends in a snack bar from the injected dialog
 * helper rather than an exception.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Services.Calendar;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Permission = Plugin.Permissions.Abstractions.Permission;

namespace CYRINO.Health.Droid.Services
{
    public class CalendarService : ICalendarService
    {
        #pragma warning disable CA1303
        private const string NeedAccessToCalendar = "\"Wellness Hub\" would like to access your calendar. To create events in your calendar.";
        private const string NeedToDownloadCalendarApp = "You will need to download a Calendar app to make appointments.";
        #pragma warning restore CA1303
        
        
        private readonly IDialogHelper _dialogHelper;
        private readonly IApplicationManager _applicationManager;

        public CalendarService(IDialogHelper dialogHelper, IApplicationManager applicationManager)
        {
            _dialogHelper = dialogHelper;
            _applicationManager = applicationManager;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or see failures; exceptions from the
        /// permission calls or the launch are caught below and only logged.
        /// </summary>
        public async void AddEventToCalendar(CalendarEvent calendarEvent)
        {
            try
            {
                // The top activity is read before the awaits, and that same activity starts the
                // calendar after the permission prompt returns.
                var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

                PermissionStatus currentStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Calendar);

                if (currentStatus == PermissionStatus.Granted)
                {
                    TryOpenCalendar(activity, calendarEvent);
                    return;
                }

                // Reached only when the permission was not already granted; the returned map is
                // read for the one permission asked for.
                var result = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Calendar);
                if (result[Permission.Calendar] == PermissionStatus.Granted)
                {
                    TryOpenCalendar(activity, calendarEvent);
                    return;
                }

                // On refusal, the snack bar's OK action asks again without waiting for the answer;
                // a grant at that point does not reopen the calendar, so the user has to add the
                // event again.
                _dialogHelper.ShowSnackBarDialog(NeedAccessToCalendar, "OK", () =>
                {
                    TaskHelper.RunNotAwaited(CrossPermissions.Current.RequestPermissionsAsync(Permission.Calendar));
                });
            }
            catch (Exception exc)
            {
                Logger.Error(exc.TraceMessage());
            }
        }

        private void TryOpenCalendar(Context context, CalendarEvent calendarEvent)
        {
            Intent intent = GetCalendarIntent(calendarEvent);
            {
                // Without this check StartActivity would throw when no installed app handles the
                // insert intent; instead the user is sent to a store search.
                if (IsAppropriateAppExist(intent))
                {
                    context.StartActivity(intent);
                    return;
                }
            }
            _dialogHelper.ShowSnackBarDialog(NeedToDownloadCalendarApp, "Download", () =>
            {
                _applicationManager.OpenMarketWithFilter("Calendar");
            });
        }

        private static Intent GetCalendarIntent(CalendarEvent calendarEvent)
        {
            // CalendarHelper turns both dates into millisecond values for the beginTime and
            // endTime extras.
            long startTime = CalendarHelper.GetGregorianCalendarTimeInMs(calendarEvent.StartDate);
            long endTime = CalendarHelper.GetGregorianCalendarTimeInMs(calendarEvent.EndDate);
            return new Intent(Intent.ActionInsert)
                .SetType("vnd.android.cursor.item/event")
                .SetData(CalendarContract.Events.ContentUri)
                .PutExtra("beginTime", startTime)
                .PutExtra("endTime", endTime)
                .PutExtra("title", calendarEvent.Title)
                .PutExtra("eventLocation", calendarEvent.Location)
                .PutExtra("allDay", Convert.ToBoolean(calendarEvent.AllDay))
                .PutExtra("availability", 0);
        }

        private static bool IsAppropriateAppExist(Intent intent)
        {
            // An empty result from the activity query, made with no flags, means no app can take
            // the intent.
            IList<ResolveInfo> list = Application.Context.PackageManager
                .QueryIntentActivities(intent, 0);
            return list.Count > 0;
        }
    }
}
