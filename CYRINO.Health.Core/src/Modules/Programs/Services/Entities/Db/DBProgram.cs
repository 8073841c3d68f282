/*
 * Flattens a service Program into one local SQLite row of catalog, coaching, media and date
 * fields. The mapping constructor copies scalars and takes product data from the first product
 * only. It also converts optional date offsets to UTC and stores ProgramContent as JSON text.
 * Tags, measurements, session groups, collections and a feature toggle are child rows joined by
 * ProgramId, and neither constructor fills them.
 */
using CYRINO.ProgramService.Dto;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBProgram
  {
    public DBProgram()
    {
    }

    public DBProgram(Program program)
    {
      ProgramId = program.ProgramId;
      CreatedDate = program.CreatedDate;
      // This column is non-nullable, so a missing service value is stored as DateTime.MinValue,
      // which sorts before any real modification time.
      ModifiedDate = program.ModifiedDate ?? DateTime.MinValue;
      ProgramType = program.ProgramType;
      Status = program.Status;
      ProgressionType = program.ProgressionType;
      Name = program.Name;
      Description = program.Description;
      IsFeatured = program.IsFeatured;
      GoalCountMin = program.GoalCountMin;
      GoalCountMax = program.GoalCountMax;
      GoalAllowUserGenerated = program.GoalAllowUserGenerated;
      DurationInterval = program.DurationInterval;
      DurationValue = program.DurationValue;
      Level = program.Level;
      // Only the first product is kept: with products A then B, A's id, URL and price are stored.
      // With null or no products, ProductId stays 0 and ProductUrl and Price stay null.
      if (program.Products != null && program.Products.Any())
      {
        var product = program.Products.First();
        ProductId = product.ProductId;
        ProductUrl = product.ProductUrl;
        Price = product.Price;
      }

      CoachingEnabled = program.CoachingEnabled;
      CoachingImageUrl = program.CoachingImageUrl;
      CoachingEmail = program.CoachingEmail;
      CoachingPhoneNumber = program.CoachingPhoneNumber;
      CoachingName = program.CoachingName;
      CoachingText = program.CoachingText;
      CoachingHeading = program.CoachingHeading;

      VideoUrl = program.VideoUrl;
      // The preview image column takes the program's general ImageUrl.
      VideoPreviewImageUrl = program.ImageUrl;
      TileImageUrl = program.TileImageUrl;
      SessionPanelImageUrl = program.SessionPanelImageUrl;
      FaqUrl = program.FaqUrl;
      BlogUrl = program.BlogUrl;

      // Offsets become UTC DateTime values, so a start of 09:00 at +02:00 is stored as 07:00. Null
      // stays null.
      StartDate = program.StartDate?.UtcDateTime;
      InactiveDate = program.InactiveDate?.UtcDateTime;

      AllowInAppRegistrationForIos = program.AllowInAppRegistrationForIos;
      MinimumAppVersion = program.MinimumMobileAppVersion;

      // The content object is kept as a JSON string and must be deserialized with Json.NET on
      // read; null content leaves the column null.
      if (program.ProgramContent != null)
      {
        ProgramContent = JsonConvert.SerializeObject(program.ProgramContent);
      }
    }

    #region Program Properties

    [PrimaryKey]
    public Guid ProgramId { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime ModifiedDate { get; set; }

    public ProgramTypes ProgramType { get; set; }

    public ProgramStates Status { get; set; }

    public ProgramProgressions ProgressionType { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public bool? IsFeatured { get; set; }

    public int? GoalCountMin { get; set; }

    public int? GoalCountMax { get; set; }

    public bool? GoalAllowUserGenerated { get; set; }

    public DurationInterval DurationInterval { get; set; }

    public int DurationValue { get; set; }

    public string Level { get; set; }

    public int ProductId { get; set; }

    public string ProductUrl { get; set; }

    public double? Price { get; set; }

    public bool? CoachingEnabled { get; set; }

    public string CoachingPhoneNumber { get; set; }

    public string CoachingEmail { get; set; }

    public string CoachingImageUrl { get; set; }

    public string CoachingName { get; set; }

    public string CoachingHeading { get; set; }

    public string CoachingText { get; set; }

    public string VideoUrl { get; set; }

    public string VideoPreviewImageUrl { get; set; }

    public string TileImageUrl { get; set; }

    public string SessionPanelImageUrl { get; set; }

    public string FaqUrl { get; set; }

    public string BlogUrl { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? InactiveDate { get; set; }

    public bool? AllowInAppRegistrationForIos { get; set; }

    public string ProgramGoalSets { get; set; }

    public string ProgramContent { get; set; }

    public string MinimumAppVersion { get; set; }

    #endregion

    #region Related Tables
    /// <summary>
    /// No cascade option is declared on these relationships, and they remain null until the
    /// relationships are loaded.
    /// </summary>
    [OneToMany("ProgramId")]
    public List<DBProgramTag> ProgramTags { get; set; }

    [OneToMany("ProgramId")]
    public List<DBMeasurement> ProgramMeasurements { get; set; }

    [OneToMany("ProgramId")]
    public List<DBSessionGroup> SessionGroups { get; set; }

    /// <summary>
    /// This joins the one toggle row whose ProgramId matches, and that row's own key is set to the
    /// same id.
    /// </summary>
    [OneToOne("ProgramId")]
    public DBUIFeatureToggle FeatureToggle { get; set; }

    [OneToMany("ProgramId")]
    public List<DBCollection> Collections { get; set; }
    #endregion
  }
}
