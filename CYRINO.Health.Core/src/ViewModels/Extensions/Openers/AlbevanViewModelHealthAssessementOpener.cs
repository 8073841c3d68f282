/*
 * Extension methods that let any AlbevanViewModel open health-assessment screens after fetching
 * data through the IHealthAssessmentDataManager resolved from the MvvmCross container. Each method
 * awaits a fetch and returns silently if the token was cancelled by then. Otherwise it navigates
 * on success or hands the status to the view model's DefaultHandlingOnFailedResponse. The
 * recommendations path chooses between the summary and first-time screens by whether an assessment
 * came back. The questionnaire path shows a blocking loader while it works and hides it in a
 * finally block.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;


namespace CYRINO.Health.Core.ViewModels.Extensions.Openers
{
    public static class AlbevanViewModelHealthAssessementOpener
    {
        public static async Task OpenHealthAssessmentRecomendations<T>(this AlbevanViewModel<T> viewModel, int partyId, CancellationToken token) where T : AlbevanViewModelParameter
        {
            // The token is not passed to this fetch, so cancellation is only noticed after the
            // request has completed.
            var healthAssesment = await Mvx.Resolve<IHealthAssessmentDataManager>().GetHealthAssasmentAsync(partyId);

            if (token.IsCancellationRequested)
            {
                return;
            }

            if (healthAssesment.Success)
            {
                // A successful response whose Result is null leads to the first-time screen rather
                // than the summary.
                if (healthAssesment.Result != null)
                {
                    await viewModel.NavigationService.Navigate<HealthAssessmentSummaryViewModel>();
                    // The timed analytics event is ended only on the summary path, and only once
                    // navigation has finished.
                    Analytics.TrackTimedEventEnd(AnalyticsUXRoute.HATile.Display());
                }
                else
                {
                    await viewModel.NavigationService.Navigate<HealthAssessmentFirstTimeViewModel>();
                }
            }
            else
            {
              await viewModel.DefaultHandlingOnFailedResponse(healthAssesment.Status);
            }
        }

        public static async Task OpenHealthAssessmentQuestionnaire<T>(this AlbevanViewModel<T> viewModel, int partyId, CancellationToken token) where T : AlbevanViewModelParameter
        {
            try
            {
                IHealthAssessmentDataManager service = Mvx.Resolve<IHealthAssessmentDataManager>();

                viewModel.ShowBlockingLoaderWithMessage(true, "Questions are loading. Just a moment!");

                // Cancellation is checked both before and after the fetch; these early returns
                // still run the finally block, so the loader is hidden.
                if (token.IsCancellationRequested) { return; }
                ResponseWrapper<Core.Modules.HealthAssessment.Services.Entities.Db.DBFormHA> res = await service.GetQuestionnaireFormAsync(partyId, token);
                if (token.IsCancellationRequested) { return; }

                switch (res.Status)
                {
                    case NetworkStatus.Success:
                        AnalyticsEx.TrackAction("Retake Health Assessment click", viewModel.AnalyticsTitle);
                        await viewModel.NavigationService.Navigate<HealthAssessmentViewModel>();
                        break;

                    default:
                        await viewModel.DefaultHandlingOnFailedResponse(res.Status);
                        break;
                }
            }
            finally
            {
                // Passing false hides the loader that was shown with true above; the message
                // passed with the hide call is a different text.
                viewModel.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
            }
        }
    }
}
