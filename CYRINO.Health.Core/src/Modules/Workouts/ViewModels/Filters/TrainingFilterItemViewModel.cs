/*
 * Header and item view models for training filters. Items sort by their Order value, and an item
 * becomes enabled only while its count is above zero.
 */
using CYRINO.Health.Core.ViewModels.Filters;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters
{
    public class TrainingFilterHeaderViewModel : FilterHeaderViewModel
    {
        public TrainingFilterHeaderViewModel(string name, int type): base(type)
        {
            Name = name;
        }
    }

	public class TrainingFilterItemViewModel : FilterItemViewModel
    {
        public List<string> ItemIds { get; set; }

        public TrainingFilterItemViewModel(string name, int type) : base(0, name, name, type)
        {
        }

		/// <summary>
		/// Sorts in ascending Order. For example, an item with Order 2 compared with one of Order 5
		/// returns -1, and equal orders return 0.
		/// </summary>
		public override int Compare(FilterItemViewModel other)
		{
			if (Order > other.Order)
			{
				return 1;
			}
			if (Order == other.Order)
			{
				return 0;
			}
			return -1;
		}

		public override int Count {
            get { return base.Count; }
            // Enabled is recomputed each time Count is set, so setting 0 disables the item and
            // setting 3 enables it.
            set {
                base.Count = value;
                Enabled = Count > 0;
            }
        }
    }
}
