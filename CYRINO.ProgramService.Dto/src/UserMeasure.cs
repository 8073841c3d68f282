/*
 * One recorded measure value for a user, keyed by MyPlanId, with its type, date, and certified and
 * active flags. No constructor runs, so UserMeasureId is Guid.Empty until assigned.
 */
using System;

namespace CYRINO.ProgramService.Dto
{
    public class UserMeasure
    {
        public Guid UserMeasureId { get; set; }

        public int MyPlanId { get; set; }

        public MeasurementType MeasurementType { get; set; }

        public decimal MeasureValue { get; set; }

        public DateTime MeasureDate { get; set; }

        public bool Certified { get; set; }

        public bool Active { get; set; }
    }
}
