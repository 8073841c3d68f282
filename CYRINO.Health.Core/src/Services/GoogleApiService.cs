/*
 * Asks the Google Maps Distance Matrix API for driving distances from one origin to several
 * destinations and returns the parsed response wrapped with a network status. Failures do not
 * escape GetDistances; they come back as the wrapper built by ExceptionResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Entity.Net.Location;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Services
{
    public class GoogleApiService : BaseApiService, IGoogleApiService
    {
        public GoogleApiService(IWebWorker webWorker) : base(webWorker)
        {
        }

        public async Task<ResponseWrapper<GoogleDistanceMatrixDto>> GetDistances(
            LocationCoordinates origin, IEnumerable<LocationCoordinates> destinations)
        {
            var destinationsStrings = destinations.Select(dest => dest.ToString());
            var originsParameter = origin.ToString();
            // Destinations are joined with a pipe, so destinations a and b give destinations=a|b,
            // in the order the sequence yields them.
            var destinationsParameter = string.Join("|", destinationsStrings);

            var url =
                $"https://maps.googleapis.com/maps/api/distancematrix/json?origins={originsParameter}&destinations={destinationsParameter}&mode=driving&key={AppSettings.GoogleMapApiKey}";

            // Starts as Success and is replaced entirely if the request throws.
            var responseResult = new ResponseWrapper<GoogleDistanceMatrixDto>(NetworkStatus.Success);
            try
            {
                responseResult.Result = await WebWorker.GetAsync<GoogleDistanceMatrixDto>(url).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                responseResult = ExceptionResponse<GoogleDistanceMatrixDto>(ex, url);
            }

            return responseResult;
        }
    }
}
