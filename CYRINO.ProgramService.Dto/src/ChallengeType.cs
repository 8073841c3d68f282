/*
 * Plain record of a challenge type: a numeric id, a code and a description.
 */
namespace CYRINO.ProgramService.Dto
{
    public class ChallengeType
    {
        public int ChallengeTypeId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
