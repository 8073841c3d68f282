/*
 * Reports a scheduling slot as taken as soon as any attendee in the given list holds the guest
 * role.
 */
using System.Linq;
using System.Collections.Generic;
using CYRINO.Health.Core.Entity.Net.Edge;

namespace CYRINO.Health.Core.Modules.Coach.Helpers
{
    public static class CoachSchedulerHelper
    {
		public static bool IsSlotAlreadyTaken(IEnumerable<EdgeAttendee> attendees)
		{
			return attendees.Any(a => a.role == RoleType.guest);
		}
    }
}
