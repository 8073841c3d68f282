/*
 * Holds the program API and database services for subclasses through protected properties; the
 * class adds no behavior beyond storing the two services passed to its constructor.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Services.Abstractions;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs
{
    public class ProgramDownloadManager : IProgramDownloadManager
    {
        protected IProgramApiService Api { get; }
        protected IProgramDbService Db { get; }

        public ProgramDownloadManager(IProgramApiService api, IProgramDbService db)
        {
            Api = api;
            Db = db;
        }
    }
}
