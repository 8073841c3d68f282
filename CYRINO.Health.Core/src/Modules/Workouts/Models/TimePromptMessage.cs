/*
 * Builds the spoken progress text for a running workout. SetSettings copies five prompt flags from
 * the settings service and must be called before GetMessage. Until then every flag is false, so
 * only the elapsed time is reported. GetMessage spells out the time and then adds heart rate,
 * zone, speed, pace and distance as the flags and the session allow.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class TimePromptMessage
	{
		private bool _speedPrompt;
		private bool _pacePrompt;
		private bool _distancePrompt;
		private bool _heartRatePrompt;
		private bool _zonePrompt;

		public void SetSettings(ISettingsService settingsService)
		{
			_speedPrompt = settingsService.IsSpeedPromptEnabled;
			_pacePrompt = settingsService.IsPacePromptEnabled;
			_distancePrompt = settingsService.IsDistancePromptEnabled;
			_heartRatePrompt = settingsService.IsHeartRatePromptEnabled;
			_zonePrompt = settingsService.IsZonePromptEnabled;
		}

		public string GetMessage(int timeElapsed, int heartRate, string currentSpeed, string currentPace, string currentDistance, ZoneWorkoutSessionModel workoutSessionModel)
		{
			// Hours, minutes and seconds are the TimeSpan's components, not its totals, and each
			// gets an "s" when above 1. For example, 3725 seconds gives "Time: 1 hour,2 minutes,5
			// seconds".
			var seconds = TimeSpan.FromSeconds(timeElapsed);
			var message = "Time: ";
			if (seconds.Hours > 0)
			{
				message += seconds.Hours + " hour";
			}

			if (seconds.Hours > 1)
			{
				message += "s";
			}

			if (seconds.Minutes > 0)
			{
				message += "," + seconds.Minutes + " minute";
			}

			if (seconds.Minutes > 1)
			{
				message += "s";
			}

			if (seconds.Seconds > 0)
			{
				message += "," + seconds.Seconds + " second";
			}

			if (seconds.Seconds > 1)
			{
				message += "s";
			}

			// ", Current " is appended whenever any flag is on, even when the heart rate is 0 and
			// no route is tracked, in which case nothing follows it.
			if (_heartRatePrompt || _zonePrompt || _speedPrompt || _pacePrompt || _distancePrompt)
			{
				message += ", Current ";
				if (heartRate > 0 && _heartRatePrompt)
				{
					message += "heart rate: ";
					message += heartRate;
				}

				if (heartRate > 0 && _zonePrompt)
				{
					// GetZoneType throws when the profile's zones are null or have no Fifth zone.
					var zoneType = workoutSessionModel.Profile.GetZoneType(heartRate);
					message = message + ", " + zoneType.GetName();
				}

				// Speed, pace and distance are spoken only while the session tracks a route, and
				// an empty value is read out as "0".
				if (_speedPrompt && workoutSessionModel.TrackRoute)
				{
					if (string.IsNullOrEmpty(currentSpeed))
					{
						currentSpeed = "0";
					}

					message += string.Format(", Speed: {0}", currentSpeed);
				}

				if (_pacePrompt && workoutSessionModel.TrackRoute)
				{
					if (string.IsNullOrEmpty(currentPace))
					{
						currentPace = "0";
					}

					message += string.Format(", Pace: {0}", currentPace);
				}

				if (_distancePrompt && workoutSessionModel.TrackRoute)
				{
					if (string.IsNullOrEmpty(currentDistance))
					{
						currentDistance = "0";
					}

					message += string.Format(", Distance: {0}", currentDistance);
				}
			}

			return message;
		}
	}
}
