/*
 * Shows the user's favorite workouts and favorite zone workout templates as one list, newest
 * favorited first, and lets the user remove favorites one at a time or mark several and remove
 * them together. ScreenAppearing subscribes to messenger messages and reloads the list from the
 * data manager, and OnFinished disposes those subscriptions. Marked messages fill a
 * pending-removal list, which Save applies and Cancel discards. Favorite-status messages add or
 * drop a single item. A static weak reference lets only the most recently created instance react
 * to favorite-status changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites
{
    /// <inheritdoc />
    [BottomNavigation(TabBarType.Training)]
    public class FavoriteWorkoutsViewModel : AlbevanViewModel
    {
        private readonly IWorkoutDataManager _dataManager;

        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Set in the constructor and checked by IsThisInstanceCurrent. Because it is weak, it does
        /// not keep a finished screen alive.
        /// </summary>
        private static WeakReference<FavoriteWorkoutsViewModel> _currentInstance;

        private ObservableCollection<FavoriteWorkoutItemModel> _favorites =
            new ObservableCollection<FavoriteWorkoutItemModel>();

        /// <summary>
        /// Holds the same item instances that are in Favorites, because OnItemMarkedUpdated only
        /// adds items it finds there. This lets Save remove them from Favorites.
        /// </summary>
        private readonly List<FavoriteWorkoutItemModel> _markedItemsForRemoval = new List<FavoriteWorkoutItemModel>();

        private AlbevanCommand<FavoriteWorkoutItemModel> _itemClickedCommand;

        private string _markedToDeleteTitle;

        private WorkoutType _workoutType = WorkoutType.Cardio;

        private MvxSubscriptionToken _onWorkoutFavoriteUpdatedSubscriptionToken;
        private MvxSubscriptionToken _onWorkoutMarkedUpdatedSubscriptionToken;

        /// <inheritdoc />
        public XStyle BorderButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            BorderColor = AppRes.ColorGuide.Green,
            BorderColor_Pressed = AppRes.ColorGuide.GreenDark,
            BorderColor_Disabled = AppRes.ColorGuide.Gray11,
            BorderWidth = 2,
            BorderRadius = 3,
            Size = 16
        };

        /// <inheritdoc />
        public FavoriteWorkoutsViewModel(IMvxMessenger messenger, IWorkoutDataManager dataManager,
            IVideoDataManager videoDataManager)
        {
            AnalyticsTitle = "Workouts: Favorites";
            DisplayTitle = AppRes.Strings.FavoriteWorkouts;
            // This runs before the other fields are assigned, but it only reads the pending list,
            // which the field initializer has already created. With a count of 0 the title is
            // "Select Favorites".
            UpdateMarkedCountTitle();
            _messenger = messenger;
            _dataManager = dataManager;
            // Each new instance replaces the static reference, so older instances ignore
            // favorite-status messages from then on.
            _currentInstance = new WeakReference<FavoriteWorkoutsViewModel>(this);
            FindWorkoutWithType = new AlbevanCommand(FindWithType);
        }

        public bool HasMarkedForRemoving => _markedItemsForRemoval.Count > 0;

        public int MarkedFavoritesForRemovingCount => _markedItemsForRemoval.Count;

        public string MarkedToDeleteTitle
        {
            get => _markedToDeleteTitle;
            set => SetProperty(ref _markedToDeleteTitle, value);
        }

        public ObservableCollection<FavoriteWorkoutItemModel> Favorites
        {
            get => _favorites;
            set
            {
                // HasFavorites is computed, so its change has to be raised by hand whenever the
                // collection is replaced.
                SetProperty(ref _favorites, value);
                RaisePropertyChanged(() => HasFavorites);
            }
        }

        public bool HasFavorites => !Favorites.IsEmpty();

        public ICommand FindWorkoutWithType { get; }

        public virtual ICommand ItemClickedCommand
        {
            get
            {
                // Created once and then cached. A null item is ignored.
                _itemClickedCommand = _itemClickedCommand ??
                                      new AlbevanCommand<FavoriteWorkoutItemModel>(item => { item?.ViewCommand.Execute(null); });

                return _itemClickedCommand;
            }
        }

        /// <inheritdoc />
        public override void ScreenAppearing()
        {
            base.ScreenAppearing();
            // The tokens are kept in fields because the MvvmCross messenger drops a subscription
            // once its token is collected. OnFinished disposes them.
            _onWorkoutFavoriteUpdatedSubscriptionToken =
                _messenger.Subscribe<WorkoutFavoriteStatusUpdatedMessage>(OnFavoritesUpdated);
            _onWorkoutMarkedUpdatedSubscriptionToken = _messenger.Subscribe<WorkoutMarkedMessage>(OnItemMarkedUpdated);
            // Reloading on each appearance picks up favorites that were changed on other screens.
            LoadFavorites();
        }

        /// <inheritdoc />
        public override void OnFinished()
        {
            base.OnFinished();
            _onWorkoutFavoriteUpdatedSubscriptionToken?.Dispose();
            _onWorkoutMarkedUpdatedSubscriptionToken?.Dispose();
        }

        private void LoadFavorites()
        {
            var dbWorkouts = _dataManager.GetFavoriteWorkouts();
            var dbZoneWorkoutsTemplates = _dataManager.GetFavoriteZoneWorkoutsTemplates();
            // Both sources are wrapped in the same item model and sorted by DateFavorited, newest
            // first.
            var favorites = dbWorkouts.Select(w => new FavoriteWorkoutItemModel(_messenger, w))
                .Union(dbZoneWorkoutsTemplates.Select(w => new FavoriteWorkoutItemModel(_messenger, w)))
                .OrderByDescending(i => i.DateFavorited).ToList();
            Favorites = new ObservableCollection<FavoriteWorkoutItemModel>(favorites);
        }
        
        /// <summary>
        /// itemIndex must be within the range of Favorites, otherwise the indexer throws. The item
        /// leaves the view even if unfavoriting it in the data manager fails, because that failure
        /// is only logged.
        /// </summary>
        public void RemoveItem(int itemIndex)
        {
            var item = Favorites[itemIndex];
            Favorites.Remove(item);
            UnFavoriteWorkout(item);
            RaisePropertyChanged(() => HasFavorites);
        }

        private void UnFavoriteWorkout(FavoriteWorkoutItemModel workout)
        {
            try
            {
                // Cardio favorites are zone workout templates, while Strength and WithoutHR
                // favorites are workouts. Any other type throws, and the catch below only logs it.
                switch (workout.Type)
                {
                    case WorkoutType.Cardio:
                        _dataManager.FavoriteZoneWorkoutTemplate(workout.ID, false);
                        break;
                    case WorkoutType.Strength:
                    case WorkoutType.WithoutHR:
                        _dataManager.FavoriteWorkout(workout.ID, false);
                        break;
                    default: throw new NotSupportedException($"{workout.Type} is not supported.");

                }
            }
            catch (Exception ex)
            {
                Logger.Error($"UnFavoriteWorkout exception: {ex.Message}");
            }
        }

        private void OnItemMarkedUpdated(WorkoutMarkedMessage message)
        {
            // Only these three types can appear in Favorites, so messages for any other type are
            // ignored.
            if (message.Type != WorkoutType.Cardio && message.Type != WorkoutType.Strength &&
                message.Type != WorkoutType.WithoutHR)
                return;
            
            // Both the type and the ID must match, because workouts and zone templates come from
            // separate sources.
            var item = Favorites.FirstOrDefault(i => i.Type == message.Type && i.ID == message.ID);
            if (item == null)
                return;

            // Unmarking an item that is not in the list does nothing. Marking an item twice adds
            // it only once, so the count stays correct.
            if (!message.Marked)
                _markedItemsForRemoval.Remove(item);
            else if (!_markedItemsForRemoval.Contains(item))
                _markedItemsForRemoval.Add(item);

            UpdateMarkedCountTitle();
        }

        private void OnFavoritesUpdated(WorkoutFavoriteStatusUpdatedMessage message)
        {
            // Older instances return here, so only the newest instance rebuilds its list.
            if (!IsThisInstanceCurrent())
                return;
            
            if (message.Type != WorkoutType.Cardio && message.Type != WorkoutType.Strength &&
                message.Type != WorkoutType.WithoutHR)
                return;

            var updatedFavorites = GetUpdatedFavoritesList(message);
            // Assigning a new collection, rather than changing it in place, makes the setter raise
            // HasFavorites.
            Favorites = new ObservableCollection<FavoriteWorkoutItemModel>(updatedFavorites);
        }

        private List<FavoriteWorkoutItemModel> GetUpdatedFavoritesList(
            WorkoutFavoriteStatusUpdatedMessage message)
        {
            // Builds the new list on a copy, so the displayed collection does not change until it
            // is replaced.
            var updatedFavorites = Favorites.ToList();

            if (!message.IsFavorited)
            {
                // An item is kept unless both its ID and its type match. The remaining items keep
                // their current order and are not re-sorted.
                updatedFavorites = updatedFavorites.Where(i =>
                    i.ID != message.WorkoutID || i.Type != message.Type).ToListNotNull();

                return updatedFavorites;
            }

            switch (message.Type)
            {
                case WorkoutType.Cardio:
                    // If the template is not found, nothing is added.
                    var newFavoriteZoneTemplate = _dataManager.GetZoneWorkoutTemplate(message.WorkoutID);
                    if (newFavoriteZoneTemplate != null)
                        updatedFavorites.Insert(0, new FavoriteWorkoutItemModel(_messenger, newFavoriteZoneTemplate));

                    break;
                case WorkoutType.Strength:
                case WorkoutType.WithoutHR:
                    var newFavoriteWorkout = _dataManager.GetWorkout(message.WorkoutID);
                    if (newFavoriteWorkout != null)
                        updatedFavorites.Insert(0, new FavoriteWorkoutItemModel(_messenger, newFavoriteWorkout));

                    break;
                default: throw new NotSupportedException($"{message.Type.GetType().Name}.{message.Type} is not supported.");
            }

            // After an addition the whole list is sorted by Name, so the Insert at 0 does not
            // decide the item's position. This differs from the DateFavorited order used by
            // LoadFavorites.
            updatedFavorites = updatedFavorites.OrderBy(l => l.Name).ToList();

            return updatedFavorites;
        }

        private bool IsThisInstanceCurrent()
        {
            // Returns false only when the referenced instance is still alive and is a different
            // one. If no reference is set or its target has been collected, this instance counts
            // as current.
            if (_currentInstance != null && _currentInstance.TryGetTarget(out FavoriteWorkoutsViewModel result))
                if (result != this)
                    return false;

            return true;
        }

        /// <summary>
        /// Marked items are removed from the view first and then unfavorited one by one. Each
        /// failure is logged, so the remaining items are still processed. The pending list is
        /// cleared afterwards.
        /// </summary>
        public void Save()
        {
            foreach (var itemToRemove in _markedItemsForRemoval)
            {
                Favorites.Remove(itemToRemove);
            }

            foreach (var item in _markedItemsForRemoval)
            {
                UnFavoriteWorkout(item);
            }

            _markedItemsForRemoval.Clear();
            UpdateMarkedCountTitle();
            RaisePropertyChanged(() => HasFavorites);
        }

        public void Cancel()
        {
            // Besides emptying the pending list, this resets every item's MarkedForDelete flag, so
            // no item still shows as marked.
            _markedItemsForRemoval.Clear();
            foreach (var item in Favorites)
            {
                item.MarkedForDelete = false;
            }
            UpdateMarkedCountTitle();
        }

        private void FindWithType()
        {
            // Closes this screen. Nothing is passed back.
            NavigationService.Close(this);
        }

        public void Init(WorkoutType workoutType)
        {
            _workoutType = workoutType;
        }
        
        /// <summary>
        /// Returns true at once when nothing is marked. Otherwise it asks the user to confirm, for
        /// example "3 favorites will be deleted" for three items or "1 favorite will be deleted"
        /// for one. It saves only if the user confirms, and returns the dialog result to the
        /// caller.
        /// </summary>
        public async Task<bool> SaveOnConfirm()
        {
            if (!HasMarkedForRemoving) return true;
            string message = MarkedFavoritesForRemovingCount > 1 ? $"{MarkedFavoritesForRemovingCount} favorites will be deleted" : $"{MarkedFavoritesForRemovingCount} favorite will be deleted";
            var result = await AlertDialogService.ShowConfirmationDialog(ConfirmDeleteFavoritesDialogResource.Title, message, 
                ConfirmDeleteFavoritesDialogResource.PositiveText, ConfirmDeleteFavoritesDialogResource.NegativeText);
            
            if (result)
                Save();
            return result;
        }

        /// <summary>
        /// Shows the pending count as the title, for example "2" when two items are marked, or
        /// "Select Favorites" when none are marked.
        /// </summary>
        private void UpdateMarkedCountTitle()
        {
            var count = MarkedFavoritesForRemovingCount;

            if (count > 0)
                MarkedToDeleteTitle = count.ToString();
            else
                MarkedToDeleteTitle = "Select Favorites";
        }
    }
}
