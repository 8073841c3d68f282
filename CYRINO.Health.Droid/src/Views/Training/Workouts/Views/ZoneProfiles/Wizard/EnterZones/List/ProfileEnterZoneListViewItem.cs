/*
 * List row for one heart-rate zone whose button opens the shared zone range picker for the row's
 * model. The picker's next and previous events are static, so every live row listens, and each
 * handler acts only when the requested neighbour is its own zone, re-binding the picker to its
 * model. Subscribing always follows an unsubscribe, so the constructor and attach never leave a
 * handler registered twice. Detach, dispose or a missing model remove the handlers so the static
 * events stop reaching the row.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterZones;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones.Picker;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones.List
{
    public class ProfileEnterZoneListViewItem : MvxListItemView
    {
        /// <summary>
        /// Read from DataContext on every access, so a recycled row answers for whichever zone it
        /// currently shows.
        /// </summary>
        private ZoneProfileHeartRateZoneEditItemModel model => DataContext as ZoneProfileHeartRateZoneEditItemModel;

        public ProfileEnterZoneListViewItem(Context context,
                                            IMvxLayoutInflaterHolder layoutInflater,
                                            object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflater, dataContext, parent, templateId)
        {
            var btnEnter = Content.FindViewById<Button>(Resource.Id.btnEnter);
            btnEnter.Click += BtnEnter_Click;
            UnSubscribeFromEvents();
            ZoneRangePickerDialog.SelectNextField += ZoneRangePickerDialog_SelectNextField;
            ZoneRangePickerDialog.SelectPreviousField += ZoneRangePickerDialog_SelectPreviousField;
        }

        private void BtnEnter_Click(object sender, System.EventArgs e)
        {
            // The themed context is used only if no picker exists yet; an open picker is just
            // re-bound to this model.
            ZoneRangePickerDialog.Show(new ContextThemeWrapper(Content.Context, Resource.Style.ZTLabelMedium_thirteenExtraBold_primarySecond_center), model);
        }

        private void ZoneRangePickerDialog_SelectNextField(object sender, SelectFieldEventHandler e)
        {
            if(model == null)
            {
                UnSubscribeFromEvents();
                return;
            }
            // Next carries the zone the picker was showing, and the row one number lower answers;
            // for example, leaving zone 3 opens zone 2.
            if(e.RequestFromZone - 1 != model.Number)
            {
                return;
            }
            ZoneRangePickerDialog.Show(Content.Context, model);
        }

        private void ZoneRangePickerDialog_SelectPreviousField(object sender, SelectFieldEventHandler e)
        {
            if (model == null)
            {
                UnSubscribeFromEvents();
                return;
            }
            // Mirror of next: leaving zone 3 backwards opens zone 4.
            if (e.RequestFromZone + 1 != model.Number)
            {
                return;
            }
            ZoneRangePickerDialog.Show(Content.Context, model);
        }

        private void UnSubscribeFromEvents()
        {
            ZoneRangePickerDialog.SelectNextField -= ZoneRangePickerDialog_SelectNextField;
            ZoneRangePickerDialog.SelectPreviousField -= ZoneRangePickerDialog_SelectPreviousField;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            UnSubscribeFromEvents();
            ZoneRangePickerDialog.SelectNextField += ZoneRangePickerDialog_SelectNextField;
            ZoneRangePickerDialog.SelectPreviousField += ZoneRangePickerDialog_SelectPreviousField;
        }

        protected override void OnDetachedFromWindow()
        {
            UnSubscribeFromEvents();
            base.OnDetachedFromWindow();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            UnSubscribeFromEvents();
        }
    }
}
