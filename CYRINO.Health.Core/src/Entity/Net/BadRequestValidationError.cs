/*
 * Reasons a registration request is rejected, covering missing registrations or events,
 * authentication, membership level, timing and roster limits.
 */
namespace CYRINO.Health.Core.Entity.Net
{
    public enum BadRequestValidationError
    {
        RegistrationNotFound,
        EventNotFound,
        NotAuthenticated,
        OutOfMembershipLevel,
        TooSoon,
        TooLate,
        RosterLimit,
        NotRegistrable,
        MemberError,
        AlreadyRegistered,
    }
}
