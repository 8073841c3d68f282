/*
 * Pairs a workout's Detail with its channel data. ToString writes Detail and the Channels string
 * as JSON, while ChannelsActivity is skipped by JsonIgnore.
 */
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class WorkoutActivityModel
	{
		public WorkoutActivityModel(DBBaseWorkout workout)
		{
			Detail = new Detail(workout);
		}

		public WorkoutActivityModel(Detail detail, Activity channels)
		{
			Detail = detail;
			ChannelsActivity = channels;
		}

		public WorkoutActivityModel()
		{
		}

		public Detail Detail { get; set; }

		[JsonIgnore]
		public Activity ChannelsActivity { get; set; }

		public string Channels { get; set; }

		public override string ToString()
		{
			return JsonConvert.SerializeObject(this);
		}
	}
}
