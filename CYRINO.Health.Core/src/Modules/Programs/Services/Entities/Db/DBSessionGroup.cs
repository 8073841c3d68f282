/*
 * Stores a session group as a local SQLite row; the group belongs to a program and, optionally, to
 * a collection. The empty constructor makes a new group with a fresh id, local creation time and
 * an empty Sessions list. The mapping constructor copies only the scalars of a service
 * SessionGroup. Sessions and goal sets are child rows found by SessionGroupId when relationships
 * are read.
 */
using System;
using System.Collections.Generic;
using SQLite;
using SQLiteNetExtensions.Attributes;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBSessionGroup
  {
    public DBSessionGroup()
    {
      SessionGroupId = Guid.NewGuid();
      CreatedDate = DateTime.Now;
      Sessions = new List<DBSession>();
    }

    /// <summary>
    /// Both child lists stay null after this constructor, so sessions and goal sets must be mapped
    /// and attached separately.
    /// </summary>
    public DBSessionGroup(SessionGroup sessionGroup)
    {
      SessionGroupId = sessionGroup.SessionGroupId;
      ProgramId = sessionGroup.ProgramId;
      OrderBy = sessionGroup.OrderBy;
      Name = sessionGroup.Name;
      Description = sessionGroup.Description;
      Theme = sessionGroup.Theme;
      CompletionMessage = sessionGroup.CompletionMessage;
      GoalCountMin = sessionGroup.GoalCountMin;
      GoalCountMax = sessionGroup.GoalCountMax;
      GoalAllowUserGenerated = sessionGroup.GoalAllowUserGenerated;
      ImageUrl = sessionGroup.ImageUrl;
      InactiveDate = sessionGroup.InactiveDate;
      CreatedDate = sessionGroup.CreatedDate;
      ModifiedDate = sessionGroup.ModifiedDate;
      CollectionId = sessionGroup.CollectionId;
    }

    [PrimaryKey]
    public Guid SessionGroupId { get; set; }

    [ForeignKey(typeof(DBProgram))]
    public Guid ProgramId { get; set; }

    /// <summary>
    /// Nullable, so a group can belong to a program without being in any collection; DBCollection
    /// finds its groups through this column.
    /// </summary>
    [ForeignKey(typeof(DBCollection))]
    public Guid? CollectionId { get; set; }

    public int? OrderBy { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public string Theme { get; set; }

    public string CompletionMessage { get; set; }

    public int? GoalCountMin { get; set; }

    public int? GoalCountMax { get; set; }

    public bool? GoalAllowUserGenerated { get; set; }

    public string ImageUrl { get; set; }

    public DateTime? InactiveDate { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime? ModifiedDate { get; set; }

    [OneToMany("SessionGroupId", CascadeOperations = CascadeOperation.CascadeRead)]
    public List<DBSession> Sessions { get; set; }

    [OneToMany("SessionGroupId", CascadeOperations = CascadeOperation.CascadeRead)]
    public List<DBSessionGroupGoalSet> SessionGroupGoalSets { get; set; }
  }
}
