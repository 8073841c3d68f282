/*
 * Map tab of a cardio tracking session that listens for location updates. It collects each update
 * into a route list that the map can bind to, and it takes the session distance from the newest
 * update. The parent tab view model is held only through a weak reference, so this tab does not
 * keep it alive. Start resets the route so a new session begins with an empty path.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioTrackingMapTabViewModel : CardioTrackingViewModel, ILocationListener
    {
        private readonly IWorkoutDataManager _dataManager;
        private readonly WeakReference _weakModel;

        /// <summary>
        /// Returns null when no weak reference was supplied or its target has been collected, so
        /// callers must handle a null parent.
        /// </summary>
        public CardioTrackingTabViewModel ParentModel
        {
            get
            {
                if (_weakModel == null || !_weakModel.IsAlive)
                {
                    return null;
                }
                else
                {
                    return _weakModel.Target as CardioTrackingTabViewModel;
                }
            }
        }

        private bool _isDataChanged;

        private float _distance;
        private bool _isMapShown = true;

        private List<LocationDataModel> _route;

        public XStyle IndicatorLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,

            Font = FontType.System_Light,
            Size = 50,
        };

        public CardioTrackingMapTabViewModel(WeakReference weakModel, IWorkoutDataManager dataManager, ISettingsService settingsService) : base(dataManager, settingsService)
        {
            _weakModel = weakModel;
            _dataManager = dataManager;
            Route = new List<LocationDataModel>();
            DisplayTitle = AppRes.Strings.Map.ToUpper();
        }

        public override void Start()
        {
            // A fresh list replaces the old one, so points from an earlier session are not drawn
            // again.
            Route = new List<LocationDataModel>();
        }

        public float Distance
        {
            get =>_distance;
            set
            {
                _distance = value;
                RaisePropertyChanged(() => Distance);
                // Bindings on IsDataChanged are told to re-read it on every distance update, and
                // its getter yields true whatever the setter stored.
                RaisePropertyChanged(() => IsDataChanged);
            }
        }

        public bool IsDataChanged
        {
            get => true;
            set => SetProperty(ref _isDataChanged, value);
        }

        public List<LocationDataModel> Route
        {
            get => _route;
            set => SetProperty(ref _route, value);
        }

        public bool IsMapShown
        {
            get => _isMapShown;
            set => SetProperty(ref _isMapShown, value);
        }

        public void OnLocationChanged(LocationDataModel data)
        {
            // The list is changed in place, so SetProperty would see the same reference and stay
            // silent. The explicit notification is what makes the map redraw.
            Route.Add(data);
            RaisePropertyChanged(() => Route);
            // Distance is replaced by the value carried on the newest sample, not added up here.
            Distance = data.Distance;
        }
    }
}
