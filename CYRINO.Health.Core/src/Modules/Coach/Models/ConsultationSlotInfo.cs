/*
 * Holds all and available consultation ids and reports whether any available id exists.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public class ConsultationSlotInfo
    {
        public List<string> AllConsultationIds { get; set; }
        public List<string> AvailableConsultationIds { get; set; }
        /// <summary>
        /// AvailableConsultationIds must be set before this is read, because Any throws on a null
        /// list.
        /// </summary>
        public bool IsAtLeastOneConsultationAvailable => AvailableConsultationIds.Any();
    }
}
