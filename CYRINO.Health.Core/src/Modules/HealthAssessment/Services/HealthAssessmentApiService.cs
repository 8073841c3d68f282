/*
 * Wraps the remote health assessment endpoints. Each method fills one of the URL templates with
 * the configured HealthAssessmentApiUrl, applies the caller's ssoid to the inherited WebWorker,
 * and awaits a typed request. The result comes back in a ResponseWrapper that starts as
 * NetworkStatus.Success. On an exception, the status is replaced by what the inherited
 * ExceptionResponse builds for that exception and URL, so callers check the status instead of
 * catching exceptions.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using ALBEVAN.HealthAssessment.DTO;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace CYRINO.Health.Core.Modules.HealthAssessment.Services
{
	public class HealthAssessmentApiService : BaseApiService, IHealthAssessmentApiService
	{
		/// <summary>
		/// {0} is the base API URL and {1} the form id. For example, base B and form 5 give
		/// B/v1/HealthAssessment/forms/5.
		/// </summary>
		private readonly string _urlGetForm = "{0}/v1/HealthAssessment/forms/{1}";
		/// <summary>
		/// In the party templates, {1} is the party id and {2} the second id, and string.Format
		/// fills them in that order.
		/// </summary>
		private readonly string _urlGetSubmissions = "{0}/v1/HealthAssessment/parties/{1}/forms/{2}/submissions";
		private readonly string _urlGetResult = "{0}/v1/HealthAssessment/parties/{1}/submissions/{2}";
		/// <summary>
		/// Same path as the submissions template; PostForm sends the list of answered fields here.
		/// </summary>
		private readonly string _urlPostForm = "{0}/v1/HealthAssessment/parties/{1}/forms/{2}/submissions";
		private readonly string _urlPersonalRecommendations = "{0}/v1/HealthAssessment/parties/{1}/forms/{2}";

		public HealthAssessmentApiService(IWebWorker webWorker) : base(webWorker)
		{
		}

		#region IHealthAssessmentApiService Members
		public async Task<ResponseWrapper<GetFormResponse>> GetForm(string ssoid, int formId, CancellationToken cancelToken)
		{
			var url = string.Format(_urlGetForm, AppSettings.HealthAssessmentApiUrl, formId);
			var responseResult = new ResponseWrapper<GetFormResponse>(NetworkStatus.Success);
			try
			{
				// The ssoid is applied to the shared worker just before the request, so each call
				// uses the id it was given rather than one fixed at construction.
				SetSsoId(WebWorker, ssoid);
				responseResult.Result = await WebWorker.GetAsync<GetFormResponse>(url, 30000, cancelToken).ConfigureAwait(false);
			}
			catch (Exception e)
			{
				// The whole wrapper is replaced by the error wrapper, so both Status and Result
				// come from ExceptionResponse.
				responseResult = ExceptionResponse<GetFormResponse>(e, url, false, cancelToken);
			}
			return responseResult;
		}

		public async Task<ResponseWrapper<GetFormSubmissionResponse>> PostForm(string ssoid, int partyId, int formId, List<Field> data, CancellationToken cancelToken)
		{
			var url = string.Format(_urlPostForm, AppSettings.HealthAssessmentApiUrl, partyId, formId);
			var responseResult = new ResponseWrapper<GetFormSubmissionResponse>(NetworkStatus.Success);
			try
			{
				SetSsoId(WebWorker, ssoid);
				responseResult.Result = await WebWorker.PostObjectAsync<GetFormSubmissionResponse, List<Field>>(url, data, 30000, cancelToken).ConfigureAwait(false);
			}
			catch (Exception e)
			{
				// Only Status is taken from the error wrapper. Result stays unassigned because the
				// awaited post threw before the assignment ran.
				responseResult.Status = ExceptionResponse<GetFormSubmissionResponse>(e, url, false, cancelToken).Status;
			}
			return responseResult;
		}

		public async Task<ResponseWrapper<GetFormSubmissionResponse>> GetPersonalRecommendation(string ssoid, int partyId, int formId, CancellationToken cancelToken)
		{
			var url = string.Format(_urlPersonalRecommendations, AppSettings.HealthAssessmentApiUrl, partyId, formId);
            var responseResult = new ResponseWrapper<GetFormSubmissionResponse>(NetworkStatus.Success);
            try
            {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.GetAsync<GetFormSubmissionResponse>(url, 30000, cancelToken).ConfigureAwait(false);
            }
            catch (AlbevanHttpException e)
            {
                // A 404 returns Success with a null Result, so callers must read null as "nothing
                // submitted yet". Any other HTTP code falls through to ExceptionResponse.
                if ((int)e.StatusCode == 404)
                {
                    //resource not found - there is no current submission
                    return new ResponseWrapper<GetFormSubmissionResponse>(NetworkStatus.Success, null);
                }
                responseResult = ExceptionResponse<GetFormSubmissionResponse>(e, url, false, cancelToken);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<GetFormSubmissionResponse>(e, url, false, cancelToken);
            }
            return responseResult;
        }
        #endregion
    }
}
