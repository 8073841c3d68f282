/*
 * Role kinds in lower camel case, so ToString gives "leader", "coLeader" and so on.
 */
namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public enum RoleType
    {
        leader,
        resource,
        guest,
        coLeader,
        substituted
    }
}
