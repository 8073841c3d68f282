/*
 * Holds one submitted health assessment for a party as the root SQLite row, with its answered
 * questions, programs, articles and workouts as cascaded child lists. The constructor turns a
 * Submission DTO into this tree, and the caller has to set UpdatedDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBEVAN.HealthAssessment.DTO;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db
{
    public class DBHealthAssessmentResult
    {
        /// <summary>
        /// SubmissionId comes from the server and is not auto-incremented, so inserting another
        /// result with the same id replaces the existing row.
        /// </summary>
        [PrimaryKey]
        public int SubmissionId { get; set; }
        public int PartyId { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBFormHAQuestion> Fields { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBHAProgramm> Programs { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBHAArticle> Articles { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<DBHAWorkout> Workouts { get; set; }

        /// <summary>
        /// Not filled by either constructor; the data manager stamps it in UTC when saving, and it
        /// drives the 12-hour expiry check.
        /// </summary>
        public DateTime UpdatedDate { get; set; }

        public DateTimeOffset SubmittedDate { get; set; }

        public DBHealthAssessmentResult()
        {
        }

        public DBHealthAssessmentResult(Submission submission, int partyId)
        {
            SubmissionId = submission.Id;
            PartyId = partyId;
            // Null entries and fields without a category are dropped. When submission.Fields is
            // null, Fields stays null rather than becoming an empty list, and the same holds for
            // the three lists below.
            Fields = submission.Fields?.Where(x => x != null && !String.IsNullOrEmpty(x.Category))
                .Select(x => new DBFormHAQuestion(x)).ToList();
            Programs = submission.Programs?.Select(x => new DBHAProgramm(x)).ToList();
            Articles = submission.Recommendation?.Articles?.Select(x => new DBHAArticle(x)).ToList();
            Workouts = submission.Recommendation?.Workouts?.Select(x => new DBHAWorkout(x)).ToList();
            SubmittedDate = submission.Submitted;
        }
    }
}
