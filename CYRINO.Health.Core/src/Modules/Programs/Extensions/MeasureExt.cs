/*
 * Gives each MeasurementType a unit suffix and a display name as fixed English text. Both methods
 * cover the same three measurement types and throw for any other value, though with different
 * exception types.
 */
using System;
using CYRINO.ProgramService.Dto;

// ReSharper disable SuggestVarOrType_BuiltInTypes
// ReSharper disable SuggestVarOrType_Elsewhere

namespace CYRINO.Health.Core.Modules.Programs.Extensions
{
	public static class MeasureExt
	{
		public static string Unit(this MeasurementType type)
		{
			switch (type)
			{
				// Units are imperial, with weight in pounds and waist in inches; body fat is a
				// plain percentage.
				case MeasurementType.Weight: return "lbs";
				case MeasurementType.BodyFatPercentage: return "%";
				case MeasurementType.Waist: return "in";
				default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		public static string Display(this MeasurementType measurementType)
		{
			switch (measurementType)
			{
				case MeasurementType.BodyFatPercentage: return "Body Fat %";
				case MeasurementType.Waist: return "Waist Circumference";
				case MeasurementType.Weight: return "Weight";
				default: throw new NotImplementedException();
			}
		}
	}
}
