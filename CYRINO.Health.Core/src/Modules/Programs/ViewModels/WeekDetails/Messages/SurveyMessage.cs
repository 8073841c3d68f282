/*
 * A messenger message with the same shape as MeasureMessage; its single flag is also named
 * MeasureDefined and is set only in the constructor.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Messages
{
    public class SurveyMessage : MvxMessage
    {
        public bool MeasureDefined { get; }

        public SurveyMessage(object sender, bool isDefined) : base(sender)
        {
            MeasureDefined = isDefined;
        }
    }
}
