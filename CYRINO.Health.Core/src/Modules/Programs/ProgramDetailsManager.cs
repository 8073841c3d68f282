/*
 * Keeps one program's details in memory, loaded from the local database and refreshed from the API
 * on request. The constructor reads the stored program with its children.
 * DownloadProgramDetailsAsync fetches fresh details, writes them through the database service and
 * reloads Program. IsNeedToDownloadProgramDetails compares a server modified date with the cached
 * copy.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs
{
    internal class ProgramDetailsManager
    {
        /// <summary>
        /// Null when the database holds no copy of this program; replaced after each successful
        /// download.
        /// </summary>
        public DBProgram Program { get; private set; }

        private Guid ProgramId { get; }
        private IProgramApiService Api { get; }
        private IProgramDbService Db { get; }

        public ProgramDetailsManager(Guid programId, IProgramApiService apiService, IProgramDbService dbService)
        {
            ProgramId = programId;
            Api = apiService;
            Db = dbService;
            Program = Db.GetProgramWithChildrens(programId);
        }

        public async Task<ResponseWrapper<DBProgram>> DownloadProgramDetailsAsync(string ssoId, CancellationToken token)
        {
            return await TaskHelper.RunUnique("LoadProgramDetails", async () =>
            {
                if (string.IsNullOrEmpty(ssoId))
                    return new ResponseWrapper<DBProgram>(NetworkStatus.Unauthorized);

                var programDetailsResponse = await Api.GetProgramDetails(ssoId, ProgramId, token).ConfigureAwait(false);
                // Checked after the API call returns, so a response that arrives after
                // cancellation comes back as RequestCanceled and is never written to the database.
                if (token.IsCancellationRequested)
                    return new ResponseWrapper<DBProgram>(NetworkStatus.RequestCanceled);
                if (programDetailsResponse.Status != NetworkStatus.Success)
                    return new ResponseWrapper<DBProgram>(programDetailsResponse.Status);

                await Db.FullUpdateDbProgramAsync(programDetailsResponse.Result, token);
                // Read back from the database instead of using the API result, so Program matches
                // what was stored.
                Program = Db.GetProgramWithChildrens(ProgramId);
                return new ResponseWrapper<DBProgram>(programDetailsResponse.Status, Program);

            }, ProgramId).ConfigureAwait(false);
        }

        public bool IsNeedToDownloadProgramDetails(DateTime? netProgramModifiedDate)
        {
            if (Program == null)
                return true;

            // A server date of 10:05 against a stored 10:00 returns true; an equal, older or null
            // date returns false.
            if (netProgramModifiedDate != null && netProgramModifiedDate > Program.ModifiedDate)
                return true;

            return false;
        }
    }
}
