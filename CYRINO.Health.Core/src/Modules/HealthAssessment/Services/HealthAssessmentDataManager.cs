/*
 * Serves the questionnaire form and a party's assessment result, sitting between the API service,
 * the local database and in-memory caches. The form lives only in memory and is fetched again once
 * it is older than 15 minutes; if that fetch fails, the old copy is still returned. The result
 * comes from memory or the database, and once it is older than 12 hours it is still returned at
 * once while a background fetch refreshes it. Submitting answers posts them, stores the returned
 * submission through SaveHealthAssessmentResult, which also refreshes the cache, and then records
 * the completed activity state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Util;
using ALBEVAN.HealthAssessment.DTO;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services
{
    public class HealthAssessmentDataManager : IHealthAssessmentDataManager
    {
        private readonly IHealthAssessmentApiService _apiService;
        private readonly IHealthAssessmentDbService _dbService;
        private readonly IMembershipService _membershipService;

        private const int QuestionnaireFormExpirationMinutes = 15; //Form could change any moment so it is important to refresh it quite often

        private const int HealthRecommendationsExpirationHours = 12; //Recommendation - every 12 hours.
        //Caches
        private DBHealthAssessmentResult _haResultCache;

        private DBFormHA _haQuestionnaireForm;
        /// <summary>
        /// MinValue makes the form count as expired until the first successful load.
        /// </summary>
        private DateTime _haQFormLoadTime = DateTime.MinValue;

        public HealthAssessmentDataManager(
            IHealthAssessmentApiService apiService,
            IHealthAssessmentDbService dbService,
            IMembershipService membershipService)
        {
            this._apiService = apiService;
            this._dbService = dbService;
            this._membershipService = membershipService;
        }

        public async Task<ResponseWrapper<DBFormHA>> GetQuestionnaireFormAsync(int partyId, CancellationToken token)
        {
            // The form cache is not keyed by party, so a form loaded for one party is returned for
            // any partyId until it expires.
            if (_haQuestionnaireForm != null && !IsQuestionnaireExpired)
            {
                return new ResponseWrapper<DBFormHA>(NetworkStatus.Success, _haQuestionnaireForm);
            }

            var recommendations = await
                TaskHelper.RunUnique("HealthAssesmentQuestionaryForm", () => LoadQuestionnaireFormAsync(partyId))
                    .ConfigureAwait(false);

            if (!recommendations.Success)
            {
                // On a failed refresh a stale form is preferred to an error, so the caller still
                // gets Success with the old copy.
                if (_haQuestionnaireForm != null)
                {
                    return new ResponseWrapper<DBFormHA>(NetworkStatus.Success, _haQuestionnaireForm);
                }
                return new ResponseWrapper<DBFormHA>(recommendations.Status);
            }

            _haQuestionnaireForm = recommendations.Result;
            return new ResponseWrapper<DBFormHA>(NetworkStatus.Success, _haQuestionnaireForm);
        }

        private async Task<ResponseWrapper<DBFormHA>> LoadQuestionnaireFormAsync(int partyId)
        {
            var member = _membershipService.GetMemberState(partyId);
            var formResponse = await _apiService.GetForm(member?.SsoId, AppSettings.FormId, CancellationToken.None);

            if (!formResponse.Success)
            {
                return new ResponseWrapper<DBFormHA>(formResponse.Status);
            }

            // The load time is stamped only after a successful fetch, so a failed fetch is retried
            // on the next call.
            _haQFormLoadTime = DateTime.UtcNow;
            return new ResponseWrapper<DBFormHA>(NetworkStatus.Success, new DBFormHA(formResponse.Result));
        }


        public List<DBFormHAQuestion> GetCachedQuestionnaireForm()
        {
            return _haQuestionnaireForm?.Fields;
        }

        public DBHealthAssessmentResult GetCachedRecomendations()
        {
            return _haResultCache;
        }

        public async Task<ResponseWrapper<DBHealthAssessmentResult>> GetHealthAssasmentAsync(int partyId)
        {
            DBHealthAssessmentResult cachedOrDb = null;
            // The memory cache is used only when it belongs to the same party; otherwise the
            // database is asked.
            if (_haResultCache != null && _haResultCache.PartyId == partyId)
            {
                cachedOrDb = _haResultCache;
            }
            if (cachedOrDb == null)
            {
                cachedOrDb = _dbService.GetResult(partyId);
            }

            if (cachedOrDb != null)
            {
                _haResultCache = cachedOrDb;
                // Example: a result saved 13 hours ago is returned straight away, while the server
                // fetch runs without being awaited and, if it succeeds, replaces the cache through
                // SaveHealthAssessmentResult.
                if (IsHealthAssessmantExpired(_haResultCache)) //still return cached Recommendation (if Db)
                //but start async update
                {
                    //Update Recommendation in a de-attached way
                    TaskHelper.RunNotAwaited((Task) TaskHelper.RunUnique("HealthAssesment",
                        () => GetHealthAssesmentResultFromServerAsync(partyId), partyId));
                }
                return new ResponseWrapper<DBHealthAssessmentResult>(NetworkStatus.Success, _haResultCache);
            }

            // With nothing stored locally, the caller waits for the server.
            return await
                TaskHelper.RunUnique("HealthAssesment", () => GetHealthAssesmentResultFromServerAsync(partyId), partyId);
        }

        private bool IsHealthAssessmantExpired(DBHealthAssessmentResult ha)
        {
            // UpdatedDate is stamped with UtcNow, so both sides of the subtraction use the same
            // clock.
            return (DateTime.UtcNow - ha.UpdatedDate).TotalHours > HealthRecommendationsExpirationHours;
        }

        private bool IsQuestionnaireExpired => (DateTime.UtcNow - _haQFormLoadTime).TotalMinutes >
                                               QuestionnaireFormExpirationMinutes;

        private async Task<ResponseWrapper<DBHealthAssessmentResult>> GetHealthAssesmentResultFromServerAsync(
            int partyId)
        {
            var response = await LoadPersonalRecommendationAsync(partyId).ConfigureAwait(false);
            if (!response.Success)
            {
                return new ResponseWrapper<DBHealthAssessmentResult>(response.Status);
            }
            var submission = response.Result;
            // A successful response without a submission saves nothing, leaves the cache as it is,
            // and reports Success with a null result.
            if (submission == null)
            {
                return new ResponseWrapper<DBHealthAssessmentResult>(NetworkStatus.Success, null);
            }
            var result = SaveHealthAssessmentResult(submission, partyId);
            return new ResponseWrapper<DBHealthAssessmentResult>(NetworkStatus.Success, result);
        }

        private async Task<ResponseWrapper<GetFormSubmissionResponse>> LoadPersonalRecommendationAsync(int partyId)
        {
            var member = _membershipService.GetMemberState(partyId);
            // Without a member state no request is sent, and Unauthorized is reported.
            if (member == null)
            {
                return new ResponseWrapper<GetFormSubmissionResponse>(NetworkStatus.Unauthorized);
            }
            return await _apiService.GetPersonalRecommendation(member.SsoId, member.PartyId, AppSettings.FormId,
                CancellationToken.None);
        }


        public async Task<NetworkStatus> SaveQuestionnaireResultsAsync(int partyId, List<Field> form)
        {
            var member = _membershipService.GetMemberState(partyId);
            if (member == null)
            {
                return NetworkStatus.Unauthorized;
            }
            var response = await _apiService.PostForm(member.SsoId, member.PartyId, AppSettings.FormId, form,
                CancellationToken.None);
            // Only a successful post is stored and marked as completed; any other status is
            // returned without touching the cache or the database.
            if (response.Status == NetworkStatus.Success)
            {
                SaveHealthAssessmentResult(response.Result, partyId);
                // The activity state is saved for CurrentMember's party, not for the partyId
                // argument.
                _membershipService.SaveMemberActivityState(MemberActivityState.HealthAssessmentCompleted, _membershipService.CurrentMember.PartyId);
            }
            return response.Status;
        }

        private DBHealthAssessmentResult SaveHealthAssessmentResult(Submission netSubmission, int partyId)
        {
            // Stamping UpdatedDate here starts the 12-hour expiry window.
            var dbResult = new DBHealthAssessmentResult(netSubmission, partyId)
            {
                UpdatedDate = DateTime.UtcNow
            };
            _dbService.SaveResult(dbResult);
            // Reading back from the database makes the cache hold the stored rows with their
            // children, rather than the object that was just built.
            _haResultCache = _dbService.GetResult(partyId);
            return _haResultCache;
        }
    }
}
