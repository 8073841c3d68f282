namespace CYRINO.Health.Core.Modules.Programs.Interfaces
{
	/// <summary>
	/// Interface for measurement items
	/// </summary>
	public interface IMeasurementItem
	{
		/// <summary>
		/// Value is held as a string, so callers parse and format it themselves.
		/// </summary>
		string MeasureValue { get; set; }

		/// <summary>
		/// Read-only: the unit is fixed by the item, only the value is editable.
		/// </summary>
		string MeasureUnit { get; }
	}
}
