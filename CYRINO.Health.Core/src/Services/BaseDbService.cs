/*
 * Holds the database worker handed in by a derived service, which reaches it as DbWorker.
 */
using CYRINO.Health.Core.Services.Abstractions;

namespace CYRINO.Health.Core.Services
{
    public abstract class BaseDbService
    {
        protected readonly IDbWorker DbWorker;

        protected BaseDbService(IDbWorker dbWorker)
        {
            this.DbWorker = dbWorker;
        }
    }
}
