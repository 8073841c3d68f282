/*
 * Row for a completed assessment: it shows the last update date, a recommendations button and a
 * secondary link to update the assessment, each with its own style.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.HealthAssessment
{
    public class CompletedAssessmentItemViewModel : BaseListItemWithTitleViewModel
    {
        public CompletedAssessmentItemViewModel(System.DateTimeOffset lastUpdate) : base()
        {
            this.Title = "Your Health Assessment";
            // "d" is the current culture's short date pattern, so the shown format depends on
            // device settings.
            this.Text = $"Last Updated: {lastUpdate:d}";
            this.ButtonText = "See Recommendations";
        }

        /// <summary>
        /// A plain auto-property that raises no change notification, so it should be set before a
        /// view binds to it.
        /// </summary>
        public ICommand ActionLinkCommand { get; set; }

        public string ActionLinkText { get; } = $"Update Your Assessment";

        public XStyle ActionLinkStyle { get; } = new XStyle()
        {
            Font = FontType.RobotoSlab_Regular,
            Size = 14f,
            LineHeight = 21f,
            LetterSpacing = .2f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Focused = AppRes.ColorGuide.GreenDark
        };

        /// <summary>
        /// Unlike the base getters, this getter-only auto-property builds its style once per
        /// instance and returns the same object on each read.
        /// </summary>
        public override XStyle TextStyle { get; } = new XStyle()
        {
            Font = FontType.System_Regular,
            Size = 14f,
            LetterSpacing = .2f,
            Text = AppRes.ColorGuide.Gray5
        };
    }
}
