/*
 * Supplies the overview tab of the strength workout detail screen: name, description, a
 * duration-and-difficulty line, and a list of tags, along with the text styles for the view. The
 * details screen creates it with IsDataLoading true, and SetLoadedData fills every field from a
 * loaded DBWorkout before clearing the flag. Each property raises its own change notification when
 * set.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
	public class StrengthWorkoutTabOverviewViewModel : AlbevanViewModel, IDataSourceViewModel
	{
	    // ------------------------------------------------------------------------------------------------------------
	    #region Variables
		// ------------------------------------------------------------------------------------------------------------
        private string _name;

        private string _timeAndDifficulty;
        private string _description;

        private List<PoolItem> _tags;
        private bool _isDataLoading;

        #endregion

		// ------------------------------------------------------------------------------------------------------------
		#region Properties

        public string Name
        {
            get { return _name; }
            private set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string TimeAndDifficulty
        {
            get { return _timeAndDifficulty; }
            private set
            {
                _timeAndDifficulty = value;
                RaisePropertyChanged(() => TimeAndDifficulty);
            }
        }

        public string Description
        {
            get { return _description; }
            private set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public List<PoolItem> Tags
        {
            get { return _tags; }
            private set
            {
                _tags = value;
                RaisePropertyChanged(() => Tags);
            }
        }

        #endregion

	    #region Styles

	    /// <summary>
	    /// Text and background are the same in every state, so the label looks the same whether
	    /// pressed, disabled or idle.
	    /// </summary>
	    public XStyle TitleStyle { get; } = new XStyle
	    {
	        Text = AppRes.ColorGuide.Gray4,
	        Text_Pressed = AppRes.ColorGuide.Gray4,
	        Text_Disabled = AppRes.ColorGuide.Gray4,

	        Background = AppRes.ColorGuide.Transparent,
	        Background_Pressed = AppRes.ColorGuide.Transparent,
	        Background_Disabled = AppRes.ColorGuide.Transparent,

	        Font = FontType.RobotoSlab_Light,
	        Size = 21
	    };

	    public XStyle Body1MidStyle { get; } = new XStyle
	    {
	        Text = AppRes.ColorGuide.Gray5,
	        Text_Pressed = AppRes.ColorGuide.Gray5,
	        Text_Disabled = AppRes.ColorGuide.Gray5,

	        Background = AppRes.ColorGuide.Transparent,
	        Background_Pressed = AppRes.ColorGuide.Transparent,
	        Background_Disabled = AppRes.ColorGuide.Transparent,

	        Font = FontType.System_Regular,
	        Size = 14
	    };


        public XStyle Caption2Style { get; } = new XStyle
	        {
	            Text = AppRes.ColorGuide.Gray5,
	            Text_Pressed = AppRes.ColorGuide.Gray5,
	            Text_Disabled = AppRes.ColorGuide.Gray5,

	            Background = AppRes.ColorGuide.Transparent,
	            Background_Pressed = AppRes.ColorGuide.Transparent,
	            Background_Disabled = AppRes.ColorGuide.Transparent,

	            Font = FontType.System_Regular,
	            Size = 12
	        };

        #endregion

		// ------------------------------------------------------------------------------------------------------------
		#region Constructors

		public StrengthWorkoutTabOverviewViewModel()
		{
			DisplayTitle = "Overview";
			// Starts as an empty list so the view has a non-null list to bind to before loading.
			Tags = new List<PoolItem>();
            IsDataLoading = true;
		}

	    /// <summary>
	    /// Dereferences workout without null checks, so the caller must pass a loaded workout, as
	    /// Initialize does. IsDataLoading is cleared last, after every field has been set.
	    /// </summary>
	    public void SetLoadedData(DBWorkout workout)
	    {
            Name = workout.Name;
            Description = workout.Description;
            SetTimeAndDifficulty(workout);
            SetTags(workout);

            IsDataLoading = false;
	    }

        #endregion

        // ------------------------------------------------------------------------------------------------------------
        #region DB Methods

        private void SetTimeAndDifficulty(DBWorkout workout)
        {
            // Example: Duration "30" with a difficulty tag valued "Hard" gives "30 min - Hard".
            // Without a difficulty tag, the result is just "30", with no unit.
            var difficultyTag = workout.Tags.FirstOrDefault(t => t.type == Constants.DIFFICULTY_TAG_NAME);
            if (difficultyTag != null)
            {
                TimeAndDifficulty = $"{workout.Duration} min - {difficultyTag.value}";
            }
            else
            {
                TimeAndDifficulty = workout.Duration;
            }
        }

        #endregion

        #region IDataSourceViewModel

        public bool IsDataLoading
        {
            get { return _isDataLoading; }
            set
            {
                SetProperty(ref _isDataLoading, value, nameof(IsDataLoading));
            }
        }

        /// <summary>
        /// Example: a workout with a muscle-group tag yields two items, a focus item followed by
        /// the strength category item; without that tag it yields only the category item.
        /// </summary>
        private void SetTags(DBWorkout workout)
        {
            // Empties the list currently held before a new list replaces it, so anything still
            // holding the old list sees it empty.
            Tags.Clear();

            // Add today's focus
            var tags = new List<PoolItem>();
            var muscleGroup = workout.Tags.FirstOrDefault(t => t.type == Constants.MUSCLE_GROUP_TAG_NAME);
            if (muscleGroup != null)
            {
                tags.Add(PoolItem.Focus(muscleGroup.value));
            }
            // Add Configured category tag for now..
            tags.Add(PoolItem.Category(WorkoutType.Strength));

            // Assigning a new list rather than filling the old one is what raises the Tags change
            // notification.
            Tags = tags;
        }

        /// <summary>
        /// Called by the details screen on each tab switch; the overview data is not refreshed.
        /// </summary>
        public void UpdateSource()
        {
			//data does not update.
        }

        #endregion


    }
}
