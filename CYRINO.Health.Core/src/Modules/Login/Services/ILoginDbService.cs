/*
 * Abstracts member storage: the member, its coaching status and its local state are read by party
 * id and saved whole, and member events are saved or updated.
 */
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using SQLiteNetExtensions.Extensions;
using System.Linq.Expressions;
using System;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public interface ILoginDbService
    {
        DBMember GetMember(int partyId);
        void SaveFullMember(DBMember member);
        DBCoachingStatus GetCoachingStatus(int partyId);
        void SaveMemberState(DBMemberLocalState memberState);
        void SaveCoachingStatus(DBCoachingStatus coachingStatus);
        /// <summary>
        /// This overload takes a LINQ expression filter, for lookups not keyed on party id.
        /// </summary>
        DBMemberLocalState GetMemberState(Expression<Func<DBMemberLocalState, bool>> filter);
        void SaveOrUpdateEvent(DBMemberEvent memberEvent);
        DBMemberLocalState GetMemberState(int partyId);
        DBMemberLocalState GetMemberStateWithChildren(int partyId);
    }
}
