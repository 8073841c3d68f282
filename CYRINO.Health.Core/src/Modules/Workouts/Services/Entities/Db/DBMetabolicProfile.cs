/*
 * Metabolic profile row that keeps the full MetabolicProfile as JSON and copies the assessment
 * type and time into their own columns.
 */
using CYRINO.Health.Core.Modules.Workouts.Models;
using SQLiteNetExtensions.Attributes;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBMetabolicProfile : DBBaseModel<MetabolicProfile>
    {
        public string AssessmentType { get; set; }
        public DateTime AssessmentDateTime { get; set; }
        public bool IsLocalProfile { get; set; }
        public DateTime? LastSelectedDate { get; set; }
        public bool IsCustomProfile { get; set; }


        public DBMetabolicProfile()
        {

        }

        /// <summary>
        /// this() runs the base constructor first. That sets a GUID Key, which Populate then
        /// replaces.
        /// </summary>
        public DBMetabolicProfile(MetabolicProfile data) : this()
        {
            this.Populate(data);
        }

        /// <summary>
        /// Replaces Key with AssessmentID and rewrites the cached JSON. IsLocalProfile,
        /// LastSelectedDate and IsCustomProfile are left unchanged.
        /// </summary>
        public void Populate(MetabolicProfile data)
        {
            AssessmentType = data.AssessmentType;
            AssessmentDateTime = data.AssessmentDateTime;
            this.Key = data.AssessmentID;
            this.SetNetModel(data);
        }
    }
}
