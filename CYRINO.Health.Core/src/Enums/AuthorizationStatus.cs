/*
 * Sign-in outcomes. Unknown comes first, so an unset value reads as Unknown.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum AuthorizationStatus
    {
        Unknown, Success, InvalidCredentials, ChangePassword
    }
}
