/*
 * Stores one session of a session group as a local SQLite row, with its content items as child
 * rows. The empty constructor creates a session with a new id and the current local time. The
 * mapping constructor copies a service Session and converts each of its content items into a
 * DBSessionContent.
 */
using System;
using System.Collections.Generic;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System.Linq;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBSession
  {
    /// <summary>
    /// A new session gets a random key and a local, not UTC, creation time, and its SessionContent
    /// stays null.
    /// </summary>
    public DBSession()
    {
      SessionId = Guid.NewGuid();
      CreatedDate = DateTime.Now;
    }

    public DBSession(Session session)
    {
      SessionId = session.SessionId;
      SessionGroupId = session.SessionGroupId;
      Name = session.Name;
      Description = session.Description;
      DurationInterval = session.DurationInterval;
      DurationValue = session.DurationValue;
      TrackGoals = session.TrackGoals;
      OrderBy = session.OrderBy;
      InactiveDate = session.InactiveDate;
      CreatedDate = session.CreatedDate;
      ModifiedDate = session.ModifiedDate;
      // Each content item becomes a DBSessionContent marked as synchronized. If the service
      // object's content list is null, Select throws here.
      SessionContent = session.SessionContent.Select(x => new DBSessionContent(x)).ToList();
    }

    [PrimaryKey]
    public Guid SessionId { get; set; }

    [ForeignKey(typeof(DBSessionGroup))]
    public Guid SessionGroupId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public DurationInterval DurationInterval { get; set; }

    public int DurationValue { get; set; }

    public bool? TrackGoals { get; set; }

    public int? OrderBy { get; set; }

    [OneToMany("SessionId", CascadeOperations = CascadeOperation.CascadeRead)]
    public List<DBSessionContent> SessionContent { get; set; }

    public DateTime? InactiveDate { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime? ModifiedDate { get; set; }
  }
}
