/*
 * Runs DbWorker on SQLite in-memory databases instead of a file.
 */
namespace CYRINO.Health.Core.Services
{
    public class MemoryDbWorker : DbWorker
    {
        public MemoryDbWorker() : base(":memory:") { }
    }
}
