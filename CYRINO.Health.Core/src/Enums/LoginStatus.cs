/*
 * Login outcomes. Undefined is the default, and failures are split into authorization and
 * membership fetching.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum LoginStatus
	{
		Undefined,
		Success,
		AuthorizationFailed,
		MembershipFetchingFailed,
		Cancelled
	}
}
