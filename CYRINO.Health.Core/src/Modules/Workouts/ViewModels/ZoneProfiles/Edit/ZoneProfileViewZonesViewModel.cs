/*
 * Shows one metabolic profile found by the key in its navigation parameter: its name, its local
 * assessment date and its heart-rate zones. Two blank rows are placed in the zone list. A custom
 * profile can be deleted after the user confirms. Deletion publishes a deleted message and an
 * updated message, then closes the screen, and the overview list reloads when it receives the
 * updated message.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Edit
{
    public class ZoneProfileViewZonesViewModel : AlbevanViewModel<ZoneProfileViewZonesViewModel.ZoneProfileParametr>
    {
        /// <summary>
        /// Navigation parameter carrying the storage key of the profile to show.
        /// </summary>
        public class ZoneProfileParametr : AlbevanViewModelParameter
        {
            public string Key { get; set; }
        }

        private readonly IMvxMessenger _messenger;
        private readonly IWorkoutDataManager _workoutDataManager;

        private string _key;

        public string ZoneName { get; private set; }

        public DateTime DateCreated { get; private set; }

        public List<ZoneProfileHeartRateZoneViewItemModel> Items { get; private set; }

        public bool CanDelete { get; private set; }

        /// <summary>
        /// Excluded from JSON serialization, so only the data properties are serialized.
        /// </summary>
        [JsonIgnore]
        public ICommand DeleteCommand { get; private set; }

        public ZoneProfileViewZonesViewModel(IMvxMessenger messenger, IWorkoutDataManager dataManager)
        {
            _messenger = messenger;
            _workoutDataManager = dataManager;
            DeleteCommand = new AlbevanAsyncCommand(async () =>
            {
                await Delete();
            });
        }

        /// <summary>
        /// Parameter must already be set, because the key is read from it before the profile is
        /// loaded.
        /// </summary>
        public override Task Initialize()
        {
            _key = Parameter.Key;

            var profile = _workoutDataManager.GetMetabolicProfile(_key);
            ZoneName = profile.AssessmentType;
            AnalyticsTitle = ZoneName;
            DisplayTitle = ZoneName;
            DateCreated = profile.AssessmentDateTime.ToLocalTime();
            CanDelete = profile.IsCustom;

            // The list is built from the profile's zones, then blank rows are inserted at 0 and 3.
            // Five zones Z1 to Z5 become [blank, Z1, Z2, blank, Z3, Z4, Z5]. Insert at 3 needs at
            // least two zones, or List.Insert throws ArgumentOutOfRangeException.
            Items = profile.Zones.Select((z) => new ZoneProfileHeartRateZoneViewItemModel(z)).ToList();
            Items.Insert(0, new ZoneProfileHeartRateZoneViewItemModel());
            Items.Insert(3, new ZoneProfileHeartRateZoneViewItemModel());
            return base.Initialize();
        }

        /// <summary>
        /// Does nothing for non-custom profiles. Otherwise it waits for confirmation, then deletes,
        /// publishes the deleted key, publishes the general update and closes, in that order.
        /// </summary>
        private async Task Delete()
        {
            if (!CanDelete)
            {
                return;
            }

            if (await AlertDialogService.ShowConfirmationDialog(title: null, message: AppRes.Strings.ConfirmProfileDelete, okButtonName: AppRes.Strings.Yes, cancelButtonName: AppRes.Strings.Cancel))
            {
                _workoutDataManager.DeleteMetabolicProfile(_key);
                _messenger.Publish(new ZoneProfileDeletedMessage(this, _key));
                _messenger.Publish(new ZoneProfilesUpdatedMessage(this));
                await NavigationService.Close(this);
            }
        }
    }
}
