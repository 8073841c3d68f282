/*
 * Abstracts local storage of goal data. Goal sets are stored as one list, user goals and tracking
 * entries are saved one at a time and deleted in lists or by id, and a member goals state is read
 * by party id and saved whole.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;

namespace CYRINO.Health.Core.Modules.Goals.Services.Interfaces
{
    public interface IGoalDbService
    {
        List<DBGoalSet> GetGoalSetList();

        List<DBUserGoal> GetUserGoalList(int partyId);

        void SaveGoalSetList(List<DBGoalSet> items);
        void SaveUserGoal(DBUserGoal item);
        void SaveUserGoalTracking(DBUserGoalTracking item);

        void DeleteUserGoalList(List<DBUserGoal> itemsToDelete);
        void DeleteUserGoalTrackingList(List<DBUserGoalTracking> itemsToDelete);
        void DeleteUserGoal(Guid userGoalId);

        DBMemberGoalsState GetMemberGoalsState(int partyId);
        void SaveFullMemberGoalsState(DBMemberGoalsState memberGoalsState);
    }
}
