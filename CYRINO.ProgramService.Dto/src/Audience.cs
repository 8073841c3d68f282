/*
 * Plain record of an audience: a numeric id, a short code and description text.
 */
namespace CYRINO.ProgramService.Dto
{
    public class Audience
    {
        public int AudienceId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
