/*
 * Stores one program tag as a local SQLite row, keyed by the service tag id. The constructor does
 * not set ProgramId, so the caller must assign it for the tag to link to its program.
 */
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;

#pragma warning disable 1591
#pragma warning disable 1573

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBProgramTag
  {
    public DBProgramTag()
    {
    }

    public DBProgramTag(Tag tag)
    {
      TagValue = tag.TagValue;
      ProgramTagId = tag.TagId;
    }

    [PrimaryKey]
    public Guid ProgramTagId { get; set; }

    [ForeignKey(typeof(DBProgram))]
    public Guid ProgramId { get; set; }

    public string TagValue { get; set; }
  }
}
