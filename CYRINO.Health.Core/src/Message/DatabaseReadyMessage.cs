/*
 * Messenger message saying whether the database is ready; the base class records the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Message
{
	public class DatabaseReadyMessage : MvxMessage
	{
		public DatabaseReadyMessage(object sender, bool ready) : base (sender)
		{
			DatabaseReady = ready;
		}
		public bool DatabaseReady { get; set; }
	}
}
