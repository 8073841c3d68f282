/*
 * Turns a MetabolicProfileModel into a plain profile whose zones each carry a name and a
 * heart-rate range. Each zone's Bottom becomes HeartRate.Min and its Top becomes HeartRate.Max,
 * and zones keep the order of the source list. MetabolicProfileModel.GetDbModel builds this shape
 * and hands it to the stored profile.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class MetabolicProfile
	{
		public MetabolicProfile()
		{
		}

		public MetabolicProfile(MetabolicProfileModel model)
		{
			AssessmentDateTime = model.AssessmentDateTime;
			AssessmentType = model.AssessmentType;
			AssessmentID = model.DBKey;
			Zones = new List<ProfileZone>();
			foreach (var zone in model.Zones)
			{
				Zones.Add(new ProfileZone(zone));
			}
		}

		public List<ProfileZone> Zones { get; set; }
		public string AssessmentType { get; set; }
		public DateTime AssessmentDateTime { get; set; }
		public string AssessmentID { get; set; }
	}

	public class ProfileZone
	{
		public ProfileZone()
		{
		}

		public ProfileZone(ZoneModel zone)
		{
			Name = zone.Name;
			HeartRate = new HeartRate { Min = zone.Bottom, Max = zone.Top };
		}

		public HeartRate HeartRate { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// The order is the integer value of the zone type that GetZoneTypeEnumByName returns for
		/// Name.
		/// </summary>
		public int GetZoneOrder() => (int)Name.GetZoneTypeEnumByName();
	}

	public class HeartRate
	{
		public int Min { get; set; }
		public int Max { get; set; }

		public HeartRate()
		{
		}
	}
}
