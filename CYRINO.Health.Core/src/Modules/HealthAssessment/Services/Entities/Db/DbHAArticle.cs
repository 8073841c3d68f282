/*
 * Stores one recommended article as a child row of an assessment result. It copies the name, the
 * link and a duration from the Article DTO.
 */
using ALBEVAN.HealthAssessment.DTO.Enums;
using SQLite;
using SQLiteNetExtensions.Attributes;
using ALBEVAN.HealthAssessment.DTO;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db
{
    public class DBHAArticle
    {
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[ForeignKey(typeof(DBHealthAssessmentResult))]
		public int SubmissionId { get; set; }

		public string Name { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Together with DurationValue this forms a duration such as 5 and Minutes, and Display
        /// turns the unit into text.
        /// </summary>
        public DurationInterval DurationInterval { get; set; }
        public int DurationValue { get; set; }

        public DBHAArticle()
        {
            
        }

        public DBHAArticle(Article article)
        {
			Name = article.Name;
			Url = article.Url;
			DurationValue = article.DurationValue;
			DurationInterval = article.DurationInterval;
		}
    }
}
