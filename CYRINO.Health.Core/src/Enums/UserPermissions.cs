/*
 * Permission bit flags: None is 0, Basic is 1 and AllowCoachingProfile is 2, so both set gives 3.
 */
using System;

namespace CYRINO.Health.Core.Enums
{
    [Flags]
    public enum UserPermissions
    {
        None = 0,
        Basic = 1,
        AllowCoachingProfile = 1 << 1
    }
}
