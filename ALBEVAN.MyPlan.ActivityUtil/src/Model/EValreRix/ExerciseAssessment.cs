/*
 * Extends Assessment with a list of zone results.
 */
using System.Collections.Generic;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public class ExerciseAssessment : Assessment
    {
        public List<ZoneData> Zones { get; set; }
    }
}
