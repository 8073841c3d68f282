/*
 * Plain data holders for workout filters: a named filter group with an integer type, holding named
 * filters that each carry a count and a list of item strings.
 */
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Workouts.Models.Filter
{
    public class FilterModel
    {
        public string Name { get; set; }

        public int Type { get; set; }
        public List<Filter> Filters { get; set; }
    }

    public class Filter
    {
        public string Name { get; set; }

        public int Count { get; set; }

        public List<string> Items { get; set; }

    }
}
