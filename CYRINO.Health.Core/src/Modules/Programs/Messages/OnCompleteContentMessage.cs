/*
 * A messenger message carrying its sender and the Guid of one session content item to subscribers.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.Messages
{
	public class OnCompleteContentMessage : MvxMessage
	{
		public Guid SessionContentId { get; }

		public OnCompleteContentMessage(object sender, Guid sessionContentId)
			: base(sender)
		{
			SessionContentId = sessionContentId;
		}
	}
}
