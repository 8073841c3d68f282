/*
 * Declares an empty sealed class whose only member is a public parameterless constructor.
 */
namespace CYRINO.Health.Core
{
    public sealed class AssemblyIdentifier
    {
        public AssemblyIdentifier()
        {
        }
    }
}
