/*
 * Abstracts a distance query from one origin to any enumerable of destination coordinates,
 * returning a distance matrix DTO inside a ResponseWrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Entity.Net.Location;
using CYRINO.Health.Core.Models;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IGoogleApiService
    {
        Task<ResponseWrapper<GoogleDistanceMatrixDto>> GetDistances(LocationCoordinates origin, IEnumerable<LocationCoordinates> destinations);
    }
}
