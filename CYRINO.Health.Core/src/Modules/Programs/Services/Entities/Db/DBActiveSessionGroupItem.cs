/*
 * Stores one row linking a user program status and a session group to a session content entry,
 * along with that item's state. The row is either filled by sqlite-net through the empty
 * constructor or built with all four values.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBActiveSessionGroupItem
  {
    /// <summary>
    /// SQLite assigns this key on insert, so the value-taking constructor leaves it at zero.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    [ForeignKey(typeof(DBSessionGroup))]
    public Guid SessionGroupId { get; set; }

    [ForeignKey(typeof(Entities.Db.Statuses.DBUserProgramStatus))]
    public Guid UserProgramStatusId { get; set; }

    public ActiveSessionGroupItemState State { get; set; }

    public Guid SessionContentId { get; set; }

    public DBActiveSessionGroupItem(Guid userProgramStatusId, Guid sessionGroupId, Guid sessionContentId, ActiveSessionGroupItemState state)
    {
      UserProgramStatusId = userProgramStatusId;
      SessionGroupId = sessionGroupId;
      SessionContentId = sessionContentId;
      State = state;
    }

    public DBActiveSessionGroupItem()
    {

    }
  }
}
