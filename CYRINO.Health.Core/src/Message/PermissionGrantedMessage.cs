/*
 * Messenger message carrying the result of a permission request: the request code it answers,
 * whether access was granted, and whether a rationale should be shown.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Message
{
	public class PermissionGrantedMessage : MvxMessage
	{
		public int RequestCode { get; set; }
		public bool Granted { get; set; }
		public bool ShouldShowPermissionsRationale { get; set; }

		public PermissionGrantedMessage(object sender, int requestCode, bool granted, bool shouldShowPermissionsRationale) : base(sender)
		{
			RequestCode = requestCode;
			Granted = granted;
			ShouldShowPermissionsRationale = shouldShowPermissionsRationale;
		}
	}
}
