/*
 * SQLite row tracking one user's progress on one piece of session content: start and completion
 * dates, a sync flag and a cascading list of key/value metadata rows. A row comes from the server
 * DTO (marked synchronized), from the parameterless constructor (fresh id, local current time) or
 * from copying another row. Adding metadata replaces any entry with the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
    public class DBUserSessionContentStatus
    {
        [PrimaryKey]
        public Guid UserSessionContentStatusId { get; set; }

        [ForeignKey(typeof(DBSessionContent))]
        public Guid SessionContentId { get; set; }

        [ForeignKey(typeof(DBUserProgramStatus))]
        public Guid UserProgramStatusId { get; set; }

        public Guid SessionId { get; set; }
        
        public DateTime? StartDate { get; set; }
        public DateTime? CompletionDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public bool IsSynchronized { get; set; }

        [OneToMany("DBUserSessionContentStatusId", CascadeOperations = CascadeOperation.All)]
        public List<DBUserSessionContentMetaData> MetaData { get; set; }

        /// <summary>
        /// A status counts as completed exactly when it has a completion date; StartDate plays no
        /// part.
        /// </summary>
        public bool IsCompleted => CompletionDate.HasValue;

        public DBUserSessionContentStatus()
        {
            // Each new row gets its own id and stays unsynchronized, since IsSynchronized keeps
            // its false default.
            UserSessionContentStatusId = Guid.NewGuid();
            CreatedDate = DateTime.Now;
            MetaData = new List<DBUserSessionContentMetaData>();
        }

        /// <summary>
        /// Copy constructor. It does not copy the id or IsSynchronized, so the copy
        /// gets a fresh id and counts as unsynced. The metadata list is a new list, but it
        /// holds the same row objects, which still point to the source's id.
        /// </summary>
        public DBUserSessionContentStatus(DBUserSessionContentStatus status) : this()
        {
            UserProgramStatusId = status.UserProgramStatusId;
            SessionContentId = status.SessionContentId;
            StartDate = status.StartDate;
            CompletionDate = status.CompletionDate;
            ModifiedDate = status.ModifiedDate;
            CreatedDate = status.CreatedDate;
            SessionId = status.SessionId;
            MetaData = status.MetaData.ToList();
        }

        /// <summary>
        /// This constructor does not chain to this(), so every field the default constructor sets
        /// is assigned here instead.
        /// </summary>
        public DBUserSessionContentStatus(UserSessionContentStatus userSessionContentStatus)
        {
            UserSessionContentStatusId = userSessionContentStatus.UserSessionContentStatusId;
            SessionContentId = userSessionContentStatus.SessionContentId;
            UserProgramStatusId = userSessionContentStatus.UserProgramStatusId;
            SessionId = userSessionContentStatus.SessionId;
            StartDate = userSessionContentStatus.StartDate;
            CompletionDate = userSessionContentStatus.CompletionDate;
            CreatedDate = userSessionContentStatus.CreatedDate;
            ModifiedDate = userSessionContentStatus.ModifiedDate;
            // Metadata rows take this row's id, so the DTO's id must already be assigned above. A
            // null DTO list becomes an empty list.
            MetaData = userSessionContentStatus.MetaData?.Select(metaData => new DBUserSessionContentMetaData(metaData, UserSessionContentStatusId)).ToList() ?? new List<DBUserSessionContentMetaData>();
            IsSynchronized = true;
        }

        public void AddToMetaData(string key, string value)
        {
            // Removing first means a key added twice leaves a single entry holding the last value.
            RemoveFromMetaData(key);
            MetaData.Add(new DBUserSessionContentMetaData(key, value, UserSessionContentStatusId));
        }

        public void RemoveFromMetaData(string key)
        {
            // Removes every entry with that key, and does nothing when there is none. MetaData
            // must be non-null.
            MetaData.RemoveAll(md => md.Key == key);
        }

        public bool IsMetaDataEqual(IList<DBUserSessionContentMetaData> other)
        {
            // If this list is null or empty, the result depends only on whether other is null or
            // empty.
            if (MetaData == null || MetaData.Count == 0)
            {
                return other == null || other.Count == 0;
            }

            // A null other is unequal to a non-empty list, since the lifted comparison against
            // null is true.
            if (MetaData.Count != other?.Count)
            {
                return false;
            }

            // Every pair on each side must appear on the other side by key and value, in any
            // order. Repeats are matched by presence: [a=1, a=1] against [a=1, b=2] fails only
            // because b=2 has no match.
            if (MetaData.Count ==
                MetaData.Count(
                    md => other.Any(
                        ot => md.Key == ot.Key && md.Value == ot.Value)) &&
                other.Count ==
                other.Count(
                    ot => MetaData.Any(
                        md => md.Key == ot.Key && md.Value == ot.Value)))
                return true;
            return false;
        }
    }
}
