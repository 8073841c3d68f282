/*
 * Plain holder for a session's Ssoid and PartyId; nothing validates them, so they start as null
 * and 0.
 */
namespace CYRINO.Health.Core.Modules.Login.Models
{
    public class SessionInfo
    {
        #region
        public SessionInfo()
        {
        }
        #endregion

        #region Properties
        public string Ssoid
        {
            get; set;
        }

        public int PartyId
        {
            get; set;
        }
        #endregion
    }
}
