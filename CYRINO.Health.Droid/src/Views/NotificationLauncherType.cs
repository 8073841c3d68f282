namespace CYRINO.Health.Droid.Views
{
	/// <summary>
	/// Notification launcher type.
	/// </summary>
	public enum NotificationLauncherType
	{
		/// <summary>
		/// The cardio cases differ by heart rate availability and device disconnection.
		/// </summary>
		CardioWorkoutWithHr,
		CardioWorkoutWithoutHr,
		CardioWorkoutDeviceDisconected
	}
}
