/*
 * Plain holder for a member's id and name together with a latitude and longitude.
 */
namespace CYRINO.Health.Core.Modules.Login.Services.Entities
{
    public class WalletRequest
    {
        public string MemberId { get; set; }

        public string MemberName { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
