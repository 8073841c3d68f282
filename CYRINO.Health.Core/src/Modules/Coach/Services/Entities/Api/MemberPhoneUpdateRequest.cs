/*
 * Request body that UpdatePhoneNumberAsync PUTs, carrying only the new phone number.
 */
namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Api
{
    public class MemberPhoneUpdateRequest
    {
        public string PhoneNumber { get; set; }
    }
}
