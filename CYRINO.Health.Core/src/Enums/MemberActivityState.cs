/*
 * Bit flags for member activity, each a distinct power of two, so values combine with |: for
 * example, 1 | 8 gives 9. No member is zero.
 */
using System;

namespace CYRINO.Health.Core.Enums
{
    [Flags]
    public enum MemberActivityState
    {
        CoachingOverviewWasShown = 1 << 0,
        AppGoingAwayForNonBtbUsersDialogShown = 1 << 1,
        SupportNonBtbUsersStoppedDialogShown = 1 << 2,
        HealthAssessmentCompleted = 1 << 3,
        CoachConsultationCompleted = 1 << 4,
        DontShowCoachingMarks = 1 << 5
    }
}
