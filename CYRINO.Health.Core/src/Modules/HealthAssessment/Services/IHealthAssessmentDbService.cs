/*
 * Abstracts saving a health assessment result and reading it back by party id.
 */
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using SQLite;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services
{
    public interface IHealthAssessmentDbService
    {
        void SaveResult(DBHealthAssessmentResult result);
        DBHealthAssessmentResult GetResult(int partyId);
    }
}
