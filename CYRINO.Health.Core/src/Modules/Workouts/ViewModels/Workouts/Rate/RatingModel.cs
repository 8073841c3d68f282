/*
 * Holds a five-star workout rating for binding. Each star command sets the rating to that star's
 * level, or clears it to None when that level is already chosen. It then raises change
 * notifications for Rating and for every star flag. A star reads as selected when its level is at
 * or below the current rating, so stars fill from the first up to the chosen one.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Rate
{
	public class RatingModel : MvxNotifyPropertyChanged
	{
		public WorkoutRating Rating { get; set; }
		public bool OneStarSelected => IsStarSelected(WorkoutRating.Good);
		public bool TwoStarSelected => IsStarSelected(WorkoutRating.Better);
		public bool ThreeStarSelected => IsStarSelected(WorkoutRating.Moderate);
		public bool FourStarSelected => IsStarSelected(WorkoutRating.Best);
		public bool FiveStarSelected => IsStarSelected(WorkoutRating.Excellent);
		public ICommand RateOneStarCommand { get; private set; }
		public ICommand RateTwoStarCommand { get; private set; }
		public ICommand RateThreeStarCommand { get; private set; }
		public ICommand RateFourStarCommand { get; private set; }
		public ICommand RateFiveStarCommand { get; private set; }

		public RatingModel(WorkoutRating rating)
		{
			Rating = rating;

			RateOneStarCommand = new AlbevanCommand(() => Rate(WorkoutRating.Good));
			RateTwoStarCommand = new AlbevanCommand(() => Rate(WorkoutRating.Better));
			RateThreeStarCommand = new AlbevanCommand(() => Rate(WorkoutRating.Moderate));
			RateFourStarCommand = new AlbevanCommand(() => Rate(WorkoutRating.Best));
			RateFiveStarCommand = new AlbevanCommand(() => Rate(WorkoutRating.Excellent));
		}

		private void Rate(WorkoutRating rating)
		{
			// Example: with Rating at Best, tapping the fourth star gives None, and tapping the
			// second star gives Better.
			Rating = Rating == rating ? WorkoutRating.None : rating;

			// Setting Rating from outside raises nothing, so only this path notifies bound views.
			RaisePropertyChanged(() => Rating);
			RaiseStarsSelectedPropertiesChanges();
		}

		private void RaiseStarsSelectedPropertiesChanges()
		{
			RaisePropertyChanged(() => OneStarSelected);
			RaisePropertyChanged(() => TwoStarSelected);
			RaisePropertyChanged(() => ThreeStarSelected);
			RaisePropertyChanged(() => FourStarSelected);
			RaisePropertyChanged(() => FiveStarSelected);
		}

		private bool IsStarSelected(WorkoutRating starRating)
		{
			return starRating <= Rating;
		}
	}
}
