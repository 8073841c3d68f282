/*
 * Answer kinds for an alert: neutral, negative or positive. Neutral is the default.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum AlertAnswerType
	{
		Neutral,
		Negative,
		Positive
	}
}
