/*
 * Message type sent through the MvvmCross messenger that carries only its sender and no other
 * data.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages
{
	public class HeartRateServiceInitializedMessage : MvxMessage
	{
		public HeartRateServiceInitializedMessage(object sender) : base(sender)
		{
		}
	}
}
