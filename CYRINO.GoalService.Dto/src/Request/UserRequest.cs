/*
 * Carries just a party id, which its only constructor requires.
 */
namespace CYRINO.GoalService.Dto.Request
{
    public class UserRequest
    {
        public UserRequest(int partyId)
        {
            PartyId = partyId;
        }

        public int PartyId { get; set; }
    }
}
