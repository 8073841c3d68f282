/*
 * Stores one recommended program as a child row of an assessment result.
 */
using ALBEVAN.HealthAssessment.DTO;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db
{
    public class DBHAProgramm
    {
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[ForeignKey(typeof(DBHealthAssessmentResult))]
		public int SubmissionId { get; set; }


		public string Name { get; set; }
        public string ProgrammId { get; set; }

	    public DBHAProgramm()
	    {
		        
	    }

	    public DBHAProgramm(Program programm)
	    {
		    Name = programm.Name;
		    // The program's Url is what gets stored as ProgrammId.
		    ProgrammId = programm.Url;
	    }
	}
}
