/*
 * A filter parameter of type HealthFitness, built from a FilterItemViewModel's name. FilterType
 * exposes the fixed Type as an int, and SelectedName simply returns Name.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models
{
    public class HealthFitnessFilterParameter : IVideoParameter , IFilterParameter
    {
        #region Constructors
        public HealthFitnessFilterParameter()
        {
        }

        public HealthFitnessFilterParameter(FilterItemViewModel filter)
        {
            Name = filter.Name;
            // The Id is the name's string hash, so equal names give equal Ids and different names
            // may collide. A null filter or null Name throws here.
            Id = Name.GetHashCode();
        }

		#endregion
        public VideoFilterType Type => VideoFilterType.HealthFitness;

        #region Properties

        public int Id { get; set; }

        public int FilterType => (int)Type;

        public string Name { get; set; }

        public string SelectedName => Name;

        public int Count { get; set; }

        public WorkoutSubType SubType { get; set; }
        #endregion
    }
}
