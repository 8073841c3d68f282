/*
 * Keeps login-related member data in a local database through DbWorker. The constructor creates
 * six tables in one committed transaction before any other method can run. SaveFullMember writes a
 * member and its child records, and it replaces the stored package and user-program rows for that
 * PartyId instead of merging them. The remaining methods read or upsert single records, by key or
 * by filter.
 */
using System.Linq;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public class LoginDbService : BaseDbService, ILoginDbService
    {
        public LoginDbService(IDbWorker dbWorker) : base(dbWorker)
        {
            // This runs in the constructor, so the tables exist before any read or write.
            Init();
        }

        private void Init()
        {
            ITransaction transaction = DbWorker.CreateTransaction();
            transaction.CreateTable<DBMember>();
            transaction.CreateTable<DBMemberLocalState>();
            transaction.CreateTable<DBCoachingStatus>();
            transaction.CreateTable<DBPackage>();
            transaction.CreateTable<DBUserProgram>();
            transaction.CreateTable<DBMemberEvent>();
            transaction.Commit();
        }

        public DBMember GetMember(int partyId)
        {
            // FirstOrDefault gives null when no member has this PartyId.
            DBMember dBMember = DbWorker.GetAllWithChildren<DBMember>((m => m.PartyId == partyId), true).FirstOrDefault();
            // Packages are loaded in a separate step after the member and its children are read.
            DbWorker.GetChild<DBMember>(dBMember, member => member.Packages, false);

            return dBMember;
        }

        public void SaveFullMember(DBMember member)
        {
            // The member row is only written together with a non-null DbLocalState.
            if (member.DbLocalState != null)
            {
                DbWorker.InsertOrReplace(member);
                DbWorker.InsertOrReplace(member.DbLocalState);
            }

            if (member.DbCoachingStatus != null)
            {
                DbWorker.InsertOrReplace(member.DbCoachingStatus);
            }

            if (member.DbPackages != null)
            {
                // Stored packages for the party are deleted first. For example, 3 stored packages
                // and 2 incoming ones leave exactly those 2.
                foreach (var localPackage in DbWorker.GetAll<DBPackage>(p => p.PartyId == member.PartyId))
                {
                    DbWorker.Delete(localPackage);
                }
                DbWorker.InsertOrReplaceAll(member.DbPackages);
            }

            // Unlike packages, user programs are deleted even when DbUserPrograms is null, which
            // leaves none for that party.
            foreach (var localUserProgram in DbWorker.GetAll<DBUserProgram>(p => p.PartyId == member.PartyId))
            {
                DbWorker.Delete(localUserProgram);
            }
            if (member.DbUserPrograms != null)
            {
                DbWorker.InsertOrReplaceAll(member.DbUserPrograms);
            }
        }

        public DBMemberLocalState GetMemberStateWithChildren(int partyId)
        {
            // This looks up the record by its key value. GetCoachingStatus instead filters on the
            // PartyId column.
            return DbWorker.FindWithChildren<DBMemberLocalState>(partyId, false);
        }

        public DBMemberLocalState GetMemberState(int partyId)
        {
            return DbWorker.Find<DBMemberLocalState>(partyId);
        }

        public DBCoachingStatus GetCoachingStatus(int partyId)
        {
            return DbWorker.Find<DBCoachingStatus>(s => s.PartyId == partyId);
        }

        public DBMemberLocalState GetMemberState(System.Linq.Expressions.Expression<System.Func<DBMemberLocalState, bool>> filter)
        {
            return DbWorker.Find(filter);
        }

        public void SaveMemberState(DBMemberLocalState memberState)
        {
            if (memberState != null)
            {
                DbWorker.InsertOrReplace(memberState);
            }
        }

        public void SaveCoachingStatus(DBCoachingStatus coachingStatus)
        {
            if (coachingStatus != null)
            {
                DbWorker.InsertOrReplace(coachingStatus);
            }
        }

        public void SaveOrUpdateEvent(DBMemberEvent memberEvent)
        {
            // Events are matched on PartyId plus Name. The matched Id is reused so that
            // InsertOrReplace overwrites that row, and with no match the Id is set to 0.
            var existentEvent =  DbWorker.Find<DBMemberEvent>(e => e.PartyId == memberEvent.PartyId && e.Name == memberEvent.Name);
            memberEvent.Id = existentEvent != null ? existentEvent.Id : 0;
            DbWorker.InsertOrReplace(memberEvent);
        }
    }
}
