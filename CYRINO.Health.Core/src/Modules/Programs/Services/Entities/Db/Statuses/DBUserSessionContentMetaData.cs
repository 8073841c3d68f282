/*
 * SQLite row holding one key/value metadata pair of a session content status, linked to its parent
 * by DBUserSessionContentStatusId. Three constructors converge on the key/value one, which derives
 * the primary key.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
    public class DBUserSessionContentMetaData
    {
        [PrimaryKey]
        public int DbId { get; set; }

        [ForeignKey(typeof(DBUserSessionContentStatus))]
        public Guid DBUserSessionContentStatusId { get; set; }

        public string Key { get; set; }
        public string Value { get; set; }

        public DBUserSessionContentMetaData()
        {
        }

        public DBUserSessionContentMetaData(string key, string value, Guid sessionContentStatusId)
        {
            Key = key;
            Value = value;
            DBUserSessionContentStatusId = sessionContentStatusId;
            // The primary key is the hash of the parent id and the key together. Within one run,
            // the same pair always gives the same DbId, so re-adding key "k" to one status reuses
            // the old row's id.
            DbId = new { sessionContentStatusId, key }.GetHashCode();
        }

        public DBUserSessionContentMetaData(MetaData metadata, Guid sessionContentStatusId) 
            : this(metadata.Key, metadata.Value, sessionContentStatusId) { }

        public DBUserSessionContentMetaData(KeyValuePair<string, string> metadata, Guid sessionContentStatusId) 
            : this(metadata.Key, metadata.Value, sessionContentStatusId) { }
    }
}
