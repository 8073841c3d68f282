/*
 * Manages health assessment data. It loads the questionnaire form and the assessment result
 * asynchronously, exposes cached copies of both synchronously, and saves answers, reporting a
 * NetworkStatus.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using Field = ALBEVAN.HealthAssessment.DTO.Field;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services
{
    public interface IHealthAssessmentDataManager
    {
        Task<ResponseWrapper<DBFormHA>> GetQuestionnaireFormAsync(int partyId, System.Threading.CancellationToken token);
        List<DBFormHAQuestion> GetCachedQuestionnaireForm();
        DBHealthAssessmentResult GetCachedRecomendations();

        /// <summary>
        /// Takes no cancellation token, unlike the form load.
        /// </summary>
        Task<ResponseWrapper<DBHealthAssessmentResult>> GetHealthAssasmentAsync(int partyId);

        Task<NetworkStatus> SaveQuestionnaireResultsAsync(int partyId, List<Field> form);
    }
}
