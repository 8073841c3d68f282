/*
 * Toast kinds from Default through TextToSpeech; Default is zero.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum ToastType
	{
		Default,
        NoInternet,
        Close,
        CoachSchedule,
        Custom,
        Information,
        TextToSpeech
	}
}
