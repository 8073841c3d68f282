namespace CYRINO.Health.Core.ViewModels
{
    /// <summary>
    /// The coach marks shown over Home after a goal is tracked; the view plays them.
    /// </summary>
    public class CoachMarksViewModel : AlbevanViewModel
    {
    }
}
