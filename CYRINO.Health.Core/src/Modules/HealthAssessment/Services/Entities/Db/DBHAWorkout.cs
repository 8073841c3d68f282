/*
 * Stores one recommended workout as a SQLite row that hangs under an assessment result through
 * SubmissionId. The DTO constructor copies only Name, Url and Type, and leaves Id to the database
 * and SubmissionId to the cascade insert of the parent.
 */
using ALBEVAN.HealthAssessment.DTO.Enums;
using SQLite;
using SQLiteNetExtensions.Attributes;
using ALBEVAN.HealthAssessment.DTO;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db
{
    public class DBHAWorkout
    {
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[ForeignKey(typeof(DBHealthAssessmentResult))]
		public int SubmissionId { get; set; }

		public string Name { get; set; }
        public ContentType Type { get; set; }
        public string Url { get; set; }
        public DBHAWorkout()
        { }
        public DBHAWorkout(Workout workout)
        {
			Name = workout.Name;
			Url = workout.Url;
			Type = workout.Type;
        }
    }
}
