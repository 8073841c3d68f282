/*
 * Login result carrying a status, a message and the user's identifiers.
 */
namespace CYRINO.Health.Core.Entity.Net
{
    public class LoginResponse
    {
        /// <summary>
        /// Success is 0, so the constructor's default of 404 never reads as success.
        /// </summary>
        public const int SuccessStatusCode = 0;
        public const int ChangePasswordStatusCode = 203;
        public const int NotFoundStatusCode = -201;
        /// <summary>
        /// Defaults apply when the body leaves these fields out, so such a response still reads as
        /// a failure.
        /// </summary>
        public LoginResponse()
        {
            status = 404;
            message = "Uknown error";
        }

        public string message { get; set; }
        public int status { get; set; }
        public string username { get; set; }
        public string ssoid { get; set; }
        public int partyid { get; set; }
    }
}
