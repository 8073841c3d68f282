/*
 * Wraps a metabolic profile and keeps the stored DBMetabolicProfile it was built from. Because of
 * this, GetDbModel updates that same instance instead of creating another. The stored constructor
 * reads the assessment time and zones from the profile's net model, and GetDbModel writes them
 * back through a MetabolicProfile copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class MetabolicProfileModel : SerializableModel, IAsyncTaskData
	{
		private DBMetabolicProfile _dbModel;

		/// <summary>
		/// key in local DB
		/// </summary>
		public string DBKey { get; set; }
		public string AssessmentType { get; set; }
		public DateTime AssessmentDateTime { get; set; }
		public List<ZoneModel> Zones { get; set; } = new List<ZoneModel>();
		public bool IsCustom { get; set; }
		public DateTime? LastSelectedDate { get; set; }

		public MetabolicProfileModel()
		{
		}

		/// <summary>
		/// Only the exact zone count from AppSettings counts as configured, so too many zones fail
		/// this check as well as too few.
		/// </summary>
		public bool IsConfigured => Zones.Count == AppSettings.MetabolicProfileConfiguredZonesCount;

		public MetabolicProfileModel(DBMetabolicProfile model)
			: this()
		{
			AssessmentType = model.AssessmentType;
			var netProfileModel = model.GetNetModel();
			AssessmentDateTime = netProfileModel.AssessmentDateTime;
			// When the net model has no zones, Zones stays the empty list from its initializer
			// rather than becoming null.
			if (netProfileModel.Zones != null)
			{
				Zones = netProfileModel.Zones.Select(r => new ZoneModel(r)).ToList();
			}

			_dbModel = model;
			DBKey = model.Key;
			IsCustom = model.IsLocalProfile;
			LastSelectedDate = model.LastSelectedDate;
		}

		public DBMetabolicProfile GetDbModel()
		{
			// Without a stored model, the first call creates one; later calls update and return that
			// same instance.
			var model = _dbModel ?? new DBMetabolicProfile();

			DBKey = model.Key;

			// Every profile written through this method is marked local, whatever it was when it
			// was loaded.
			model.IsLocalProfile = true;
			model.AssessmentType = AssessmentType;
			model.AssessmentDateTime = AssessmentDateTime;

			var metabolic = new MetabolicProfile(this);
			model.SetNetModel(metabolic);
			model.LastSelectedDate = LastSelectedDate;

			_dbModel = model;
			return _dbModel;
		}

		public ZoneType GetZoneType(int heartrate)
		{
			if (Zones == null)
			{
				throw new NotSupportedException("GetZoneType: Zones are null");
			}

			if (Zones.Find(z => z.Type == ZoneType.Fifth) == null)
			{
				throw new NotSupportedException("GetZoneType: Fifth zone is not exists");
			}

			ZoneType type;
			// Zones are checked in list order and the first match wins. Bounds are inclusive, and
			// a Top of 0 means no upper limit. A rate that matches no zone is Fifth if it is above
			// the fifth zone's Top, and First otherwise. For example, with a Fifth zone of 170 to
			// 185 and no open zone, 190 gives Fifth.
			if (Zones.Find(z => z.Bottom <= heartrate && (heartrate <= z.Top || z.Top == 0)) is ZoneModel zone)
			{
				type = zone.Type;
			}
			else if (heartrate > Zones.Find(z => z.Type == ZoneType.Fifth).Top)
			{
				type = ZoneType.Fifth;
			}
			else
			{
				type = ZoneType.First;
			}

			return type;
		}

		public ZoneModel GetZone(ZoneType type)
		{
			return Zones.Find(z => z.Type == type);
		}
	}
}
