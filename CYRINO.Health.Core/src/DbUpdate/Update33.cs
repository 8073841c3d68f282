/*
 * Database migration for version 33 that rebuilds the schema while carrying over the signed-in
 * member and the settings. It reads the logged-in DBMemberLocalState, the matching legacy
 * DBUserInfo row and every DBSetting with its children. It then drops every table except
 * sqlite_sequence and DBVersion, and recreates the member tables and the settings table from the
 * values held in memory. Reading must finish before DropAllTables, because after the drop the old
 * rows are gone. TrackStatus records each step in _status, so a failure report names the last step
 * reached.
 */
using System;
using System.Linq;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Mobile.Util;
using SQLite;
using SQLiteNetExtensions.Extensions;

namespace CYRINO.Health.Core.DbUpdate
{
    public class Update33 : UpdateBase
    {
        /// <summary>
        /// Holds the last message passed to TrackStatus and is read only when building the
        /// exception report.
        /// </summary>
        private string _status = string.Empty;

        public override int Version()
        {
            return 33;
        }

        public override void ExecuteUpdate(SQLiteConnection connection)
        {
            // All work runs inside the callback given to ExecuteUpdateBase, and its tr argument is
            // not used here.
            ExecuteUpdateBase(connection, (tr) =>
            {
                // Exceptions are tracked with the last status reached and then rethrown, so the
                // finishing status below is recorded only on success.
                try
                {
                    TrackStatus("Started execution of Update33");

                    #region Read data
                    DBUserInfo dbUserInfo = null;
                    DBMemberLocalState localState = null;
                    var tableInfo = connection.GetTableInfo(typeof(DBMemberLocalState).Name);
                    // Without a DBMemberLocalState table, both localState and dbUserInfo stay
                    // null, so no member data is carried over.
                    if (tableInfo != null && tableInfo.Any())
                    {
                        // Reading local state
                        localState = connection.Find<DBMemberLocalState>(x => x.IsLoggedOut == false) ?? new DBMemberLocalState();

                        // Reading userInfo table information. Needed to copy information to DBMember
                        var dbuserInfoTableInfo = connection.GetTableInfo("DBUserInfo");
                        if (dbuserInfoTableInfo != null && dbuserInfoTableInfo.Any())
                        {
                            // When no row has IsLoggedOut false, localState is a fresh default
                            // object, and its PartyId is still used as the DBUserInfo key.
                            var loginId = localState.PartyId;
                            dbUserInfo = connection.Find<DBUserInfo>(loginId);
                            TrackStatus("User related data was fetched from DB successfully");
                        }
                        else
                        {
                            TrackStatus("User info (DBUserInfo) data was not found");
                        }
                    }
                    else
                    {
                        TrackStatus("Member local state (DBMemberLocalState) data was not found");
                    }

                    // Reading DBSetting data
                    var settings = connection.GetAllWithChildren<DBSetting>();
                    TrackStatus("DBSetting were fetched from DB successfully");
                    #endregion Read data

                    #region Create tables
                    // Droping all existing tables
                    DropAllTables(connection);
                    TrackStatus("Tables were dropped successfully");

                    // Creating user related tables
                    if (dbUserInfo != null && localState != null)
                    {
                        // Member tables are created only when both the local state and the
                        // DBUserInfo row were read. Otherwise the database has no member tables
                        // after the drop.
                        connection.CreateTable<DBMember>();
                        connection.CreateTable<DBMemberLocalState>();
                        connection.CreateTable<DBCoachingStatus>();
                        connection.CreateTable<DBPackage>();
                        connection.CreateTable<DBUserProgram>();
                        connection.CreateTable<DBMemberEvent>();
                        TrackStatus("Member related tables were created successfully");

                        // Insert updated user member database
                        var dbMember = new DBMember
                        {
                            PartyId = dbUserInfo.PartyId,
                            MembershipId = dbUserInfo.MembershipId,
                            ProfileToken = dbUserInfo.ProfileToken,
                            MemberFirstName = dbUserInfo.MemberFirstName,
                            MemberLastName = dbUserInfo.MemberLastName,
                            MembershipLevel = dbUserInfo.MembershipLevel,
                            MembershipGroupName = dbUserInfo.MembershipGroupName,
                            MemberClubId = dbUserInfo.MemberClubId,
                            MemberJoinDate = dbUserInfo.MemberJoinDate,
                            MyLTBucksBalance = dbUserInfo.MyLTBucksBalance,
                            NumberOfVisits = dbUserInfo.NumberOfVisits,
                            MemberDayCount = dbUserInfo.MemberDayCount,
                            RefreshDate = dbUserInfo.RefreshDate,
                            MaxGuestVisitsInPeriod = dbUserInfo.MaxGuestVisitsInPeriod,
                            GuestVisitsInPeriod = dbUserInfo.GuestVisitsInPeriod,
                            GuestVisitPeriodName = dbUserInfo.GuestVisitPeriodName,
                            IsB2BMember = dbUserInfo.IsB2BMember,
                            UserPermissions = dbUserInfo.UserPermissions,
                            IsAccessMember = dbUserInfo.IsAccessMember,
                            IsActive = dbUserInfo.IsActive,
                            IsPackageMember = dbUserInfo.IsPackageMember,
                            DbLocalState = localState,
                            HasHealthAssessment = dbUserInfo.HasHealthAssessment,
                            UserProgramsModifiedDate = DateTime.MinValue
                        };

                        // The new DBMember copies the legacy profile fields, points DbLocalState
                        // at the carried-over state and resets UserProgramsModifiedDate to
                        // DateTime.MinValue.
                        connection.Insert(dbMember);
                        TrackStatus("DBMember object was inserted successfully");

                        // Update DBMemberLocalState
                        localState.SessionStartDate = DateTime.MinValue;
                        // The local state is inserted as a new row into the recreated table, with
                        // SessionStartDate reset to DateTime.MinValue just above.
                        connection.Insert(localState);
                        TrackStatus("DBMemberLocalState object was inserted successfully");
                    }

                    // Create DBSetting db
                    if (settings != null)
                    {
                        // The settings table is recreated only when the read above returned a
                        // list. InsertAllWithChildren then writes the settings and their child
                        // rows back.
                        connection.CreateTable<DBSetting>();
                        connection.InsertAllWithChildren(settings);

                        // Insert fake timestamps, just in case we need to sinchronize data anyway
                        UpdateTimeStamp(DBSetting.Setting.LastUpdatedTime, connection);
                        UpdateTimeStamp(DBSetting.Setting.GoalSetsSyncDate, connection);
                        UpdateTimeStamp(DBSetting.Setting.UpdateRequests, connection);
                        TrackStatus("DBSetting data was migrated successfully");
                    }
                    #endregion Create tables
                }
                catch (Exception ex)
                {
                    // The report carries the last status reached, for example "Tables were dropped
                    // successfully" when creating the member tables failed.
                    ex.TrackException(true, $"Update33 raised exception. Last successfull action: {_status}");
                    Logger.Error(ex.Message);
                    // Rethrowing lets the failure leave the callback passed to ExecuteUpdateBase.
                    throw;
                }

                TrackStatus("Update33 was finished successfully");
            });
        }

        /// <summary>
        /// Stores the message as the current status, sends it as an analytics state under Update33
        /// and writes it to the debug log.
        /// </summary>
        private void TrackStatus(string message)
        {
            _status = message;
            AnalyticsEx.TrackState("Update33", "execution", _status);
            Logger.Debug($"Update33 | {message}");
        }

        /// <summary>
        /// Lists table names from sqlite_master into TableSchema rows and drops each one except
        /// sqlite_sequence, which SQLite maintains itself, and the DBVersion table, which survives
        /// the rebuild.
        /// </summary>
        private void DropAllTables(SQLiteConnection connection)
        {
            var tables = connection.Query<TableSchema>("SELECT name FROM sqlite_master WHERE type = 'table'", new object[0]);
            var skipTables = new [] { "sqlite_sequence", typeof(DBVersion).Name };
            foreach (var table in tables.Where(x => !skipTables.Contains(x.Name)))
            {
                // Embedded double quotes are doubled so the name stays one quoted identifier, so a
                // table named a"b is dropped as "a""b".
                var quotedTableName = table.Name.Replace("\"", "\"\"");
                connection.Execute($"DROP TABLE IF EXISTS \"{quotedTableName}\"");
                Logger.Debug($"Update33 | Table {table.Name} was dropped.");
            }
        }

        /// <summary>
        /// Sets one setting to DateTime.MinValue, using a new DBSetting built for that type to
        /// supply the stored value. That value is inserted when no row has the setting's name, and
        /// otherwise copied onto the existing row, which is then updated.
        /// </summary>
        private void UpdateTimeStamp(DBSetting.Setting settingType, SQLiteConnection connection)
        {
            var settingName = settingType.ToString();
            var remoteSetting = connection.Find<DBSetting>(o => o.Name == settingName);
            var localSetting = new DBSetting(settingType, DateTime.MinValue);
            if (remoteSetting == null)
            {
                connection.Insert(localSetting);
                return;
            }

            remoteSetting.Value = localSetting.Value;
            connection.Update(remoteSetting);
        }
    }
    /// <summary>
    /// Old DBUserInfo entity. It shouldn't be used outside this class if some mapping is needed
    /// </summary>
    [Table("DBUserInfo")]
    public class DBUserInfo : DBMember
    {
        /// <summary>
        /// The extra properties map the legacy columns party_id, Password and encrypted_password on
        /// top of the columns inherited from DBMember.
        /// </summary>
        [Column("party_id")]
        public string OldPartyId { get; set; }

        [Column("Password")]
        public string OldPassword { get; set; }

        [Column("encrypted_password")]
        public string EnctryptedPassword { get; set; }
    }

    /// <summary>
    /// Receives the name column that DropAllTables selects from sqlite_master.
    /// </summary>
    public class TableSchema
    {
        public string Name { get; set; }
    }

}
