/*
 * Plain record of a club: its numeric MmsClubId, name, state and country text.
 */
namespace CYRINO.ProgramService.Dto
{
    public class Club
    {
        public int MmsClubId { get; set; }
        public string ClubName { get; set; }
        public string ClubState { get; set; }
        public string ClubCountry { get; set; }
    }
}
