/*
 * Holds an id, a name and an abbreviation for one state entry.
 */
namespace CYRINO.Health.Core.Entity.Net
{
    public class State
    {
        public int id { get; set; }
        public string name { get; set; }
        public string abbrev { get; set; }
    }
}
