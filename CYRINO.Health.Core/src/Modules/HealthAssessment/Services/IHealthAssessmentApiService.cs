/*
 * Declares the health assessment API: fetching a form by id, posting field answers for a form, and
 * reading personal recommendations, each returned in a ResponseWrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Login.Services;
using ALBEVAN.HealthAssessment.DTO;
using Field = ALBEVAN.HealthAssessment.DTO.Field;
using CYRINO.Health.Core.Services;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services
{
    public interface IHealthAssessmentApiService
    {
        /// <summary>
        /// Fetching a form needs only the ssoid, while posting and reading recommendations also
        /// need the party id; every call requires a cancellation token.
        /// </summary>
        Task<ResponseWrapper<GetFormResponse>> GetForm(string ssoid, int formId, System.Threading.CancellationToken cancelToken);

        Task<ResponseWrapper<GetFormSubmissionResponse>> PostForm(string ssoid, int partyId, int formId, List<Field> data,
            System.Threading.CancellationToken cancelToken);

        Task<ResponseWrapper<GetFormSubmissionResponse>> GetPersonalRecommendation(string ssoid, int partyId,
            int formId, System.Threading.CancellationToken cancelToken);
    }
}
