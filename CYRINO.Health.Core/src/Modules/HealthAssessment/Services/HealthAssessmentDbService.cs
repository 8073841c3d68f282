/*
 * Keeps health assessment results in SQLite through the shared DbWorker. The constructor creates
 * every table in one transaction. SaveResult deletes a party's earlier results and all of their
 * child rows before inserting the new tree, so after a save the party has a single stored result,
 * which GetResult loads back with its children.
 */
using System.Linq;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Services
{
    public class HealthAssessmentDbService : BaseDbService, IHealthAssessmentDbService
    {
        public HealthAssessmentDbService(IDbWorker dbWorker) : base(dbWorker)
        {
            Init();
        }

        private void Init()
        {
            // sqlite-net's CreateTable leaves an existing table and its rows in place, so running
            // this on every construction is harmless.
            var trans = DbWorker.CreateTransaction();
            trans.CreateTable<DBFormHAQuestion>();
            trans.CreateTable<DBHAProgramm>();
            trans.CreateTable<DBHAArticle>();
            trans.CreateTable<DBHAWorkout>();
            trans.CreateTable<DBHealthAssessmentResult>();
            trans.CreateTable<DBFormHA>();
            trans.Commit();
        }

        public void SaveResult(DBHealthAssessmentResult result)
        {
            var all = DbWorker.GetAll<DBHealthAssessmentResult>(x => x.PartyId == result.PartyId).ToList();
            foreach (var ha in all)
            {
                // Child rows are found by their parent's SubmissionId and deleted explicitly,
                // before the parent, so rows of replaced results are not left behind.
                var allProgramms = DbWorker.GetAll<DBHAProgramm>(p => p.SubmissionId == ha.SubmissionId).ToList();
                foreach (var dbProgramm in allProgramms)
                {
                    DbWorker.Delete(dbProgramm);
                }

                var allArticles = DbWorker.GetAll<DBHAArticle>(a => a.SubmissionId == ha.SubmissionId).ToList();
                foreach (var dbArticle in allArticles)
                {
                    DbWorker.Delete(dbArticle);
                }

                var allWorkouts = DbWorker.GetAll<DBHAWorkout>(w => w.SubmissionId == ha.SubmissionId).ToList();
                foreach (var dbWorkout in allWorkouts)
                {
                    DbWorker.Delete(dbWorkout);
                }

                var allFormQuestions = DbWorker.GetAll<DBFormHAQuestion>(q => q.SubmissionId == ha.SubmissionId).ToList();
                foreach (var dbQuestion in allFormQuestions)
                {
                    DbWorker.Delete(dbQuestion);
                }

                // The parent row goes last, after all four kinds of child rows that point to it
                // have been removed.
                DbWorker.Delete(ha);
            }
            // Inserts the new result together with its child lists, and the children get the
            // parent's SubmissionId as their foreign key.
            DbWorker.InsertOrReplaceWithChildren(result);
        }

        public DBHealthAssessmentResult GetResult(int partyId)
        {
            // Returns null when the party has no stored result; if several rows match, only the
            // first is used.
            return DbWorker.GetAllWithChildren<DBHealthAssessmentResult>(x => x.PartyId == partyId).FirstOrDefault();
        }
    }
}
