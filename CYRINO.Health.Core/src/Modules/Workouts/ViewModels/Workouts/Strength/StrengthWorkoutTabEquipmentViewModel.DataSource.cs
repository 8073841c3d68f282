/*
 * Builds the Equipment tab of a strength workout. The tab starts with an empty list and a loading
 * state. SetLoadedData turns the loaded exercises into a sorted list of equipment rows with no
 * duplicates, then clears the loading flag. Rows come from exercise tags whose Type equals the
 * equipment tag name. Data is set once, and UpdateSource does nothing.
 */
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
using System;
using CYRINO.Health.Core.Commands;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
	public partial class StrengthWorkoutTabEquipmentViewModel : AlbevanViewModel, IDataSourceViewModel
	{
	    // ------------------------------------------------------------------------------------------------------------
	    #region Variables
		// ------------------------------------------------------------------------------------------------------------

        private List<StrengthWorkoutEquipmentItemModel> _equipmentItems;
	    /// <summary>
	    /// Backs IsDataLoading. It is true from construction until SetLoadedData finishes.
	    /// </summary>
	    private bool _isDataLoading;

	    #endregion


		// ------------------------------------------------------------------------------------------------------------
		#region Properties

	    public List<StrengthWorkoutEquipmentItemModel> EquipmentItems
	    {
	        get { return _equipmentItems; }
	        // Every assignment raises a change notification, even when the same list is assigned
	        // again.
	        private set
	        {
	            _equipmentItems = value;
                RaisePropertyChanged(() => EquipmentItems);
	        }
	    }

		#endregion


		// ------------------------------------------------------------------------------------------------------------
		#region Constructors

		public StrengthWorkoutTabEquipmentViewModel()
		{
			DisplayTitle = "Equipment";
		    EquipmentItems = new List<StrengthWorkoutEquipmentItemModel>();
            IsDataLoading = true;
		}

        public void SetLoadedData(List<DBExercise> exercises)
        {
            // Rows are built before the loading flag clears, so the list is already filled when
            // the view sees loading end.
            BuildEquipmentItems(exercises);

            IsDataLoading = false;
        }

	    #endregion

        // ------------------------------------------------------------------------------------------------------------
        #region DB Methods

        private void BuildEquipmentItems(List<DBExercise> dbExercises)
        {
            // Equipment tags valued "Dumbbell", "Barbell" and "Dumbbell" across exercises give two
            // rows, "Barbell" then "Dumbbell". The list is replaced in one assignment, so only one
            // notification fires.
            EquipmentItems = dbExercises
                .SelectMany(e => e?.Tags.Where(t => t.Type == Constants.EQUIPMENT_TAG_NAME))
                .Where(x => x != null)
                .ToListNotNull()
                .Select(t => t.Value)
                .Distinct()
                .OrderBy(t => t)
                .Select(t => new StrengthWorkoutEquipmentItemModel(t))
                .ToList();
        }

        #endregion

        #region IDataSourceViewModel

        public bool IsDataLoading
        {
            get { return _isDataLoading; }
            set
            {
                // SetProperty stores the value and raises the notification for IsDataLoading.
                SetProperty(ref _isDataLoading, value, nameof(IsDataLoading));
            }
        }

        public void UpdateSource()
        {
            //data does not update.
        }

        #endregion


    }
}
