/*
 * Serves as the empty abstract base for program recap screens that take a
 * ProgramsNavigationParameter. Its BottomNavigation attribute tags them with the Programs tab bar
 * type.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using AlbevanAnalytics = CYRINO.Health.Core.Extensions.AnalyticsEx;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Abstractions
{
    [BottomNavigation(TabBarType.Programs)]
    public abstract class BaseProgramRecapViewModel : AlbevanViewModel<ProgramsNavigationParameter>
    {
    }
}
