using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Calories
{
    /// <summary>
    /// Estimates calories from the work integrated over the bike-data power samples.
    /// </summary>
    public class BikePowerCalorieCalculator : ICalorieCalculator
    {
        private readonly Activity _activity;

        public BikePowerCalorieCalculator(Activity activity)
        {
            _activity = activity;
        }

        public CaloricDetail CalculateCalories()
        {
            double joulesOutput = 0.0;

            uint? lastOffset = null;
            // Requires a "bike-data" channel, otherwise the indexer throws.
            foreach (var evt in _activity.Channels["bike-data"].Events.OfType<BikeDataChannelEvent>())
            {
                if (evt.Power.HasValue)
                {
                    if (evt.Power.Value > 0.0)
                    {
                        if (lastOffset != null)
                        {
                            // Power divided by 3600 times seconds gives watt-hours. Each gap is
                            // charged at the later sample's power, so the time up to a zero-power
                            // sample adds nothing; samples with missing power are skipped.
                            joulesOutput += ((evt.Power.Value / 3600.0) * (evt.Offset - lastOffset.Value));
                        }
                    }

                    lastOffset = evt.Offset;
                }
            }

            var detail = new CaloricDetail();

            // Watt-hours times 3.6 gives kilojoules, which are reported as calories. For example,
            // 200 W for 3600 s gives 200 Wh, so 720.
            detail.TotalCalories = (int)System.Math.Round(joulesOutput * 3.6);

            return detail;
        }
    }
}
