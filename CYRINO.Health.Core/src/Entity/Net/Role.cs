/*
 * Holds the name of one role from a user's roles list.
 */
namespace CYRINO.Health.Core.Entity.Net
{
    public class Role
    {
        public string name { get; set; }
    }
}
