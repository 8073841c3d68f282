/*
 * Holds one numeric value for a chart point.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
	public class ChartItem
	{
		public double Value { get; set; }
	}
}
