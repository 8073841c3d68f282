/*
 * Stores a program's collection of session groups as a local SQLite row, copied from a service
 * Collection or filled by sqlite-net. SessionGroups holds the groups whose CollectionId matches
 * this key once relationships are read.
 */
using System;
using System.Collections.Generic;
using SQLite;
using SQLiteNetExtensions.Attributes;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBCollection
  {
    public DBCollection()
    {
      SessionGroups = new List<DBSessionGroup>();
    }

    /// <summary>
    /// Copies scalar fields only, so SessionGroups stays null here, whereas the empty constructor
    /// sets it to an empty list.
    /// </summary>
    public DBCollection(Collection collection)
    {
      CollectionId = collection.CollectionId;
      CreatedDate = collection.CreatedDate;
      ModifiedDate = collection.ModifiedDate;
      Name = collection.Name;
      OrderBy = collection.OrderBy;
      ProgramId = collection.ProgramId;
    }

    [PrimaryKey]
    public Guid CollectionId { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime? ModifiedDate { get; set; }

    public string Name { get; set; }

    public int? OrderBy { get; set; }

    [ForeignKey(typeof(DBProgram))]
    public Guid ProgramId { get; set; }

    [OneToMany("CollectionId", CascadeOperations = CascadeOperation.CascadeRead)]
    public List<DBSessionGroup> SessionGroups { get; set; }
  }
}
