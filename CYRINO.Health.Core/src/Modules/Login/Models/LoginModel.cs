/*
 * Outcome enums for authorization and login; LoginResult adds SlowConnection, which
 * AuthorizationResult lacks.
 */
namespace CYRINO.Health.Core.Modules.Login.Models
{
    public enum AuthorizationResult
    {
        InvalidData,
        InvalidUsernameOrPassword,
        AccessDenied,
        Success,
        UnknownError
    }

    public enum LoginResult 
    {
        InvalidData,
        InvalidUsernameOrPassword,
        AccessDenied,
        Success,
        SlowConnection,
        UnknownError
    }


}
