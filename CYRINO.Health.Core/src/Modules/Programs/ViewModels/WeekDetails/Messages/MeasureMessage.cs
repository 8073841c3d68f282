/*
 * A messenger message that carries whether a measure is defined, fixed when the message is
 * constructed.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Messages
{
    public class MeasureMessage : MvxMessage
    {
        public bool MeasureDefined { get; }

        public MeasureMessage(object sender, bool isDefined) : base(sender)
        {
            MeasureDefined = isDefined;
        }
    }
}
