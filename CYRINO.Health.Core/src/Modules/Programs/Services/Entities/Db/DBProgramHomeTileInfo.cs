/*
 * Stores the name, small name, image and two marketing texts a home tile shows for one program,
 * exposed through IProgramHomeTileInfo. It is built from the mobile-configuration Program type,
 * not the program-service one that DBProgram uses, and keying it by ProgramId allows at most one
 * row per program.
 */
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using ALBEVAN.MobileConfiguration.DTO;
using SQLite;
using System;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
  public class DBProgramHomeTileInfo : IProgramHomeTileInfo
  {
    public DBProgramHomeTileInfo()
    {

    }

    public DBProgramHomeTileInfo(Program program)
    {
      ProgramId = program.ProgramId;
      ProgramName = program.ProgramName;
      ProgramNameSmall = program.ProgramNameSmall;
      ImageUrl = program.ImageUrl;
      MarketingText1 = program.MarketingText1;
      MarketingText2 = program.MarketingText2;
    }

    #region IProgramHomeTileInfo Members
    [PrimaryKey]
    public Guid ProgramId { get; set; }

    public string ProgramName { get; set; }

    public string ProgramNameSmall { get; set; }

    public string ImageUrl { get; set; }

    public string MarketingText1 { get; set; }
    
    public string MarketingText2 { get; set; }
    #endregion
  }
}
