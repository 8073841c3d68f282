/*
 * Messenger message that carries a single string of ids from a sender to its subscribers.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters
{
	public class FilterMessage : MvxMessage
    {
        public FilterMessage(object sender, string ids) : base(sender)
        {
            Ids = ids;
        }

        public string Ids { get; set;}
    }
}
