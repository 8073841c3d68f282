/*
 * A filter parameter of type Instructor, built from a FilterItemViewModel's name. FilterType
 * exposes the fixed Type as an int, and SelectedName returns Name unchanged.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models
{
    public class InstructorFilterParameter : IVideoParameter, IFilterParameter
    {
        #region Constructors
        public InstructorFilterParameter()
        {
        }

        public InstructorFilterParameter(FilterItemViewModel filter)
        {
            Name = filter.Name;
            // The Id comes from the name's hash, so two instructors with the same name share an
            // Id. A null filter or Name throws.
            Id = Name.GetHashCode();
        }

        #endregion
        public VideoFilterType Type => VideoFilterType.Instructor;

        #region Properties

        public int Id { get; set; }

        public int FilterType => (int)Type;

        public string Name { get; set; }

        public string SelectedName => Name;

        public int Count { get; set; }

		#endregion
	}
}
