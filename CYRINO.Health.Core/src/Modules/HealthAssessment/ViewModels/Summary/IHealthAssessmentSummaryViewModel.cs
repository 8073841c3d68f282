namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary
{
    /// <summary>
    /// The health assessment summary screen.
    /// </summary>
    public interface IHealthAssessmentSummaryViewModel
    {
    }
}
