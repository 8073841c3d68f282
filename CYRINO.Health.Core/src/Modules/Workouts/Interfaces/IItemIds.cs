/*
 * Declares a settable list of string item ids for implementers to expose.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.Interfaces
{
    public interface IItemIds
    {
        List<string> ItemIds { get; set; }
    }
}
