/*
 * Redirect kinds for a message: none, internal or external.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum MessageRedirectType
    {
        None,
        Internal,
        External
    }
}
