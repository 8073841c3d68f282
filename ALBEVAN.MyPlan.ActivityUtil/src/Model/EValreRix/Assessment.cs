/*
 * Holds one assessment's time, ids, type and group, the trainer's name and the warmup stages
 * performed.
 */
using System;
using System.Collections.Generic;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public class Assessment
    {
        public DateTime AssessmentDateTime { get; set; }

        /// <summary>
        /// These ids are Guids, unlike the string UUID on Activity.
        /// </summary>
        public Guid AssessmentID { get; set; }

        public NLAssessmentType AssessmentType { get; set; }

        public Guid AssessmentTrainerID { get; set; }

        public NLAssessmentTypeGroup AssessmentTypeGroup { get; set; }

        public string AssessmentTrainerName { get; set; }

        public List<WarmupStage> WarmupStages { get; set; }
    }
}
