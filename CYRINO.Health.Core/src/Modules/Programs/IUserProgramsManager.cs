/*
 * Per-party programs manager: it prepares and reloads the programs cache, reads program details,
 * info and user status info as lists or by id, and hands out a status data manager for a user
 * program status. OnCacheChanged is declared for listeners of cache changes.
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
    public interface IUserProgramsManager
    {
        bool IsExpired { get; }
        bool IsPrepared { get; }
        int PartyId { get; }
        /// <summary>
        /// programId is optional and null by default, so a status data manager can be requested by
        /// status id alone.
        /// </summary>
        IProgramStatusDataManager GetProgramStatusDataManager(Guid userProgramStatusId, Guid? programId = null);

        Task<NetworkStatus> PrepareProgramsCacheAsync();
        Task<ResponseWrapper<List<IUserProgramStatusInfoModel>>> ReloadProgramsInfoAsync();
        IProgramDetailsModel GetProgramDetails(Guid programId);
        List<IProgramInfoModel> GetProgramInfoList();
        IProgramInfoModel GetProgramInfoModel(Guid programId);
        List<IUserProgramStatusInfoModel> GetUserProgramsStatusInfoList();
        IUserProgramStatusInfoModel GetUserProgramsStatusInfo(Guid userProgramStatusId);
        event EventHandler OnCacheChanged;
    }
}
