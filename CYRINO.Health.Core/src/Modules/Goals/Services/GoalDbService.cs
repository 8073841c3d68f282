/*
 * Stores goal sets, goals, member goal state, user goals and tracking entries in local tables
 * through DbWorker. The constructor creates all five tables in one transaction, so later calls can
 * assume the tables exist. Bulk saves first delete the affected rows and then insert the new
 * object graph with its children, so each save replaces the old data. The user-goal delete methods
 * remove each goal and then its tracking entries one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;

namespace CYRINO.Health.Core.Modules.Goals.Services {

	/// <summary>
	///     Goals DB service.
	/// </summary>
	public class GoalDbService : BaseDbService, IGoalDbService {
        /// <summary>
        /// ctor.
        /// </summary>
        public GoalDbService(IDbWorker dbWorker) : base(dbWorker) {
            // Table creation runs on every construction, before any read or save.
            Init();
        }

        /// <summary>
        /// Initialize service
        /// </summary>
        private void Init() {
            var transaction = DbWorker.CreateTransaction();
            transaction.CreateTable<DBGoal>();
            transaction.CreateTable<DBGoalSet>();
            transaction.CreateTable<DBMemberGoalsState>();
            transaction.CreateTable<DBUserGoal>();
            transaction.CreateTable<DBUserGoalTracking>();
            transaction.Commit();
        }

        /// <summary>
        /// Returns member goals
        /// </summary>
        public DBMemberGoalsState GetMemberGoalsState(int partyId) {
            return DbWorker.FindWithChildren<DBMemberGoalsState>(partyId, true);
        }

        /// <summary>
        /// Saves all user goals data to DB with delete all user tracking
        /// </summary>
        public void SaveFullMemberGoalsState(DBMemberGoalsState memberGoalsState) {
            // The party's tracking rows and user-goal rows are deleted first, so entries missing
            // from memberGoalsState do not remain after the insert.
            DbWorker.DeleteAll<DBUserGoalTracking>(h => h.PartyId == memberGoalsState.PartyId);
            DbWorker.DeleteAll<DBUserGoal>(g => g.PartyId == memberGoalsState.PartyId);
            DbWorker.InsertOrReplaceWithChildren(memberGoalsState, true);
        }

        /// <summary>
        /// Returns goal set list with goal list
        /// </summary>
        public List<DBGoalSet> GetGoalSetList() {
            return DbWorker.GetAllWithChildren<DBGoalSet>(null, false);
        }

        /// <summary>
        /// Saves goal set
        /// </summary>
        public void SaveGoalSetList(List<DBGoalSet> items) {
            // delete not only child elements, but also parent (otherwise it won't update for parent)
            DbWorker.DeleteAll<DBGoal>();
            DbWorker.DeleteAll<DBGoalSet>();
            // Every existing goal and goal set is removed first, so the list passed in replaces
            // the whole catalogue; an empty list leaves both tables empty.
            DbWorker.InsertOrReplaceAllWithChildren(items, true);
        }

	    /// <summary>
	    /// Only the listed goals are deleted, and each goal's UserGoalTrackingHistory must already
	    /// be loaded, because the loop reads it directly.
	    /// </summary>
	    public void DeleteUserGoalList(List<DBUserGoal> itemsToDelete) {
            foreach (var goal in itemsToDelete) {
	            DbWorker.Delete(goal);
	            foreach (var history in goal.UserGoalTrackingHistory) {
	                DbWorker.Delete(history);
	            }
            }
        }

	    public void DeleteUserGoal(Guid userGoalId) {
	        // Loading with children fills UserGoalTrackingHistory before the deletes; an unknown
	        // id does nothing.
	        var goal = DbWorker.FindWithChildren<DBUserGoal>(userGoalId, false);
	        if (goal != null) {
                DbWorker.Delete(goal);
	            foreach (var history in goal.UserGoalTrackingHistory) {
	                DbWorker.Delete(history);
	            }
            }
        }

	    public void DeleteUserGoalTrackingList(List<DBUserGoalTracking> itemsToDelete) {
            foreach (var goal in itemsToDelete) {
	            DbWorker.Delete(goal);
            }
        }

	    public List<DBUserGoal> GetUserGoalList(int partyId) {
            // Only the rows for this party are returned, each loaded with its children.
            return DbWorker.GetAllWithChildren<DBUserGoal>(x => x.PartyId == partyId, false).ToList();
        }
        
        public void SaveUserGoal(DBUserGoal item) {
            DbWorker.InsertOrReplace(item);
        }

        public void SaveUserGoalTracking(DBUserGoalTracking item) {
            DbWorker.InsertOrReplace(item);
	    }
    }
}
