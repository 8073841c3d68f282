/*
 * Answers heart-rate questions against a fixed list of zones. The constructor records the lowest
 * Bottom and the highest Top, or 0 for both when the list is empty. Each lookup returns the first
 * zone in list order that contains the rate (inclusive at both ends) or has the given type, or
 * null if none does.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class PersonalZoneSpeechService
	{
		private List<ZoneModel> _personalZones;

		public PersonalZoneSpeechService(List<ZoneModel> personalZones)
		{
			_personalZones = personalZones;
			LowestHeartRate = _personalZones.Any() ? _personalZones.Min(pz => pz.Bottom) : 0;
			HighestHeartRate = _personalZones.Any() ? _personalZones.Max(pz => pz.Top) : 0;
		}

		public int LowestHeartRate { get; set; }

		public int HighestHeartRate { get; set; }

		public ZoneModel GetCurrentHeartRateZone(int heartRate)
		{
			return _personalZones.FirstOrDefault(pz => heartRate >= pz.Bottom && heartRate <= pz.Top);
		}

		public ZoneModel GetExpectedHeartRateZone(ZoneType zoneType)
		{
			return _personalZones.FirstOrDefault(pz => pz.Type == zoneType);
		}
	}
}
