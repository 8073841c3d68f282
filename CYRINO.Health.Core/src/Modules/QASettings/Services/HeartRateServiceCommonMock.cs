/*
 * Replaces the Bluetooth heart-rate path with generated readings and a fake connected device
 * whenever the static QA setting IsCardioHeartRateOn is set; otherwise it defers to the base
 * service. Start creates one repeating timer, and each tick feeds a random reading into the base's
 * update handler. Stop always stops the base first and then drops the timer, so a later Start can
 * build a new one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
	using QASettings = CYRINO.Health.Core.QASettings;

	public class HeartRateServiceCommonMock : HeartRateServiceCommon
	{
		Timer _timer;

		public HeartRateServiceCommonMock(IBLEManager bleManager) : base(bleManager)
		{		
		}

		public async override Task StartHeartRateMonitoring()
		{
			// The null check stops a second Start from adding another timer. When the setting is
			// off, or a timer already exists, control goes to the base.
			if (QASettings.IsCardioHeartRateOn && _timer == null)
			{
				_timer = new Timer(2)
				{
					AutoReset = true
				};

				_timer.Elapsed += (s, e) =>
				{
					var rand = new Random((int)DateTime.Now.Ticks);

					// Random.Next excludes its upper bound, so MinCardioHR 60 and MaxCardioHR 180
					// give rates from 60 to 179.
					OnHeartRateUpdateRecived(new HeartRateData
					{
						Rate = rand.Next(QASettings.MinCardioHR, QASettings.MaxCardioHR),
						Time = DateTime.UtcNow
					});
				};

				await _timer.Start();
			}
			else
			{
				await base.StartHeartRateMonitoring();
			}
		}

		public override void StopHeartRateMonitoring()
		{
			base.StopHeartRateMonitoring();

			if (_timer != null)
			{
				_timer.Stop();
				// Clearing the field lets the next Start pass the null check.
				_timer = null;
			}
		}

		public override List<DeviceModel> GetKnownDevices()
		{
			if (QASettings.IsCardioHeartRateOn)
			{
				return new List<DeviceModel>()
				{
					new DeviceModel() { Status = DeviceStatus.Connected }
				};
			}
			else
			{
				return base.GetKnownDevices();
			}
		}
	}

	public class ExternalDeviceItemViewModelMock : ExternalDeviceItemViewModel
	{
		public override bool IsPairing
		{
			// Reports no pairing while mocked heart rate is on, whatever the base holds; the
			// setter still stores the value.
			get { return !QASettings.IsCardioHeartRateOn && base.IsPairing; }
			set { base.IsPairing = value; }
		}
	}
}
