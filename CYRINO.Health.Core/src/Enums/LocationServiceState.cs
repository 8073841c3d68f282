/*
 * Location service states; NotDetermined is the default zero value.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum LocationServiceState
    {
		NotDetermined,
		Denied,
		SwitchedOff,
		Authorized
	}
}
