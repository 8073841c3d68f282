/*
 * Stores one content item of a session as a local SQLite row: its type, category, texts, URI,
 * order, duration and dates. Rows copied from a service SessionContent start with IsSynchronized
 * true. Rows made with the empty constructor start with it false, and SessionId links each row to
 * its DBSession.
 */
using System;
using SQLite;
using CYRINO.ProgramService.Dto;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBSessionContent
  {
    public DBSessionContent(SessionContent sessionContent)
    {
      SessionContentId = sessionContent.SessionContentId;
      SessionId = sessionContent.SessionId;
      ContentType = sessionContent.ContentType;
      ContentCategory = sessionContent.ContentCategory;
      ContentName = sessionContent.ContentName;
      ContentHelp = sessionContent.ContentHelp;
      ContentDescription = sessionContent.ContentDescription;
      ContentUri = sessionContent.ContentUri;
      PostActionPrompt = sessionContent.PostActionPrompt;
      PostActionCheer = sessionContent.PostActionCheer;
      OrderBy = sessionContent.OrderBy;
      // The service interval is nullable but this column is not, so a missing interval is stored
      // as the enum's zero value.
      DurationInterval = sessionContent.DurationInterval.GetValueOrDefault();
      DurationValue = sessionContent.DurationValue;
      InactiveDate = sessionContent.InactiveDate;
      CreatedDate = sessionContent.CreatedDate;
      ModifiedDate = sessionContent.ModifiedDate;

      DurationText = sessionContent.DurationText;

      // Flags the row as matching the service copy it was built from.
      IsSynchronized = true;
    }
    public DBSessionContent()
    {

    }
    [PrimaryKey]
    public Guid SessionContentId { get; set; }
    [ForeignKey(typeof(DBSession))]
    public Guid SessionId { get; set; }
    public ContentType ContentType { get; set; }
    public string ContentCategory { get; set; }
    public string ContentName { get; set; }
    public string ContentDescription { get; set; }
    public string ContentHelp { get; set; }
    public string ContentUri { get; set; }
    public string PostActionPrompt { get; set; }
    public string PostActionCheer { get; set; }
    public int? OrderBy { get; set; }
    public DurationInterval DurationInterval { get; set; }
    /// <summary>
    /// The count stays nullable even though the interval does not, so a row can carry an interval
    /// with no count.
    /// </summary>
    public int? DurationValue { get; set; }
    public DateTime? InactiveDate { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime? ModifiedDate { get; set; }

    public bool IsSynchronized { get; set; }

    public string DurationText { get; set; }
  }
}
