/*
 * Runs every database migration found in this assembly against the worker's connection, in
 * ascending version order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Services;
using CYRINO.Mobile.Util;
using SQLite;

namespace CYRINO.Health.Core.DbUpdate
{
    public class Updater : IUpdater
    {
        public Updater()
        {
        }

        public bool ExecuteUpdate(DbWorker dbWorker)
        {
            var updates = new List<UpdateBase>();

            // Every concrete class deriving from UpdateBase is picked up by reflection and built
            // with its parameterless constructor, so a new migration needs no registration here.
            var types = typeof(Updater).GetTypeInfo().Assembly.DefinedTypes.Where(myType => myType.IsClass && !myType.IsAbstract
            && myType.IsSubclassOf(typeof(UpdateBase)));

            foreach (var type in types)
            {
                updates.Add((UpdateBase)Activator.CreateInstance(type.AsType()));
            }

            // OrderBy is stable, so migrations reporting the same Version run in reflection order.
            updates = updates.OrderBy(r => r.Version()).ToList();
            try
            {
                var connection = dbWorker.Connection;
                foreach (var update in updates)
                {
                    var updateEventName = string.Format("{0}{1}", AnalyticsUXRoute.Update.Display(), update.Version());
                    Analytics.TrackTimedEventStart(updateEventName);
                    update.ExecuteUpdate(connection);
                    Analytics.TrackTimedEventEnd(updateEventName);
                }
            }
            catch (Exception ex)
            {
                // One exception ends the whole loop: later migrations are skipped, the failing one
                // gets no end event, and the method still returns true.
                ex.TrackException(true, ex.StackTrace);
            }

            return true;
        }
    }
}
