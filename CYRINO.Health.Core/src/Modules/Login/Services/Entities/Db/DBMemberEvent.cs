/*
 * Stores one named, dated event for a party, with an auto-incremented key and its content kept as
 * a serialized string; PartyId ties it to the DbEvents list of DBMemberLocalState.
 */
using System;
using CYRINO.Health.Core.Services.Membership;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Db
{
    public class DBMemberEvent : IMemberEvent
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }

        public DateTime Date { get; set; }

        [ForeignKey(typeof(DBMemberLocalState))]
        public int PartyId { get; set; }

        public string SerializedContent { get; set; }

        public DBMemberEvent()
        {
        }
    }
}
