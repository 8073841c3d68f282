/*
 * Pairs a term string with an integer count, read from JSON.
 */
namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeTerm
    {
        public string term { get; set; }
        public int count { get; set; }
    }
}
