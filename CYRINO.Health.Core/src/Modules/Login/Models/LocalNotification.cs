using System;
using Newtonsoft.Json;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Login.Models
{
    /// <summary>
    /// A message shown to the member, with an optional redirect action.
    /// </summary>
    public class LocalNotification
    {
        public int Id { get; set; }
        public string MemberId { get; set; }
        public string Date { get; set; }
        public string ExpirationDate { get; set; }
        public bool Viewed { get; set; }
        public string MessageType { get; set; }

        /// <summary>
        /// The JSON key has a trailing space, which must stay to match the payload.
        /// </summary>
        [JsonProperty("Title ")]
        public string Title { get; set; }
        public string Message { get; set; }

        #region Action fields

        /// <summary>
        /// Type of redirect action 
        /// </summary>
        public MessageRedirectType ActionType { get; set; }

        /// <summary>
        /// Represents an array of the details which are necessary for the notification action to be done.
        /// </summary>
        public string ActionDetails { get; set; }
        #endregion
    }
}
