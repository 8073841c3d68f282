/*
 * Top-level programs manager: it prepares the programs cache and the home tile cache
 * asynchronously, hands out a user programs manager per party id or for the current user, and
 * reads home tile info as a list or by program id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs
{
    public interface IProgramsManager
    {
        Task<NetworkStatus> PrepareProgramsCacheAsync();
        IUserProgramsManager GetUserProgramsManager(int partyId);
        IUserProgramsManager CurrentUserProgramsManager { get;}

        bool IsHomePrepared { get; }
        bool IsHomeInfoExpired { get; }

        Task<NetworkStatus> PrepareProgramsHomeTilesCacheAsync();
        List<IProgramHomeTileInfo> GetProgramHomeTileInfoList();
        IProgramHomeTileInfo GetProgramHomeTileInfo(Guid programId);
    }

}
