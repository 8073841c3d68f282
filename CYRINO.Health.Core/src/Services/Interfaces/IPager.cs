/*
 * Tab list and selected position for a paged view.
 */
using CYRINO.Health.Core.Models;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IPager
    {
        List<CommonTab> Tabs { get; set; }
        int CurrentIndex { get; set; }
    }
}
