/*
 * Hosts a measure history screen as an activity bound to a view model derived from
 * BaseMeasureHistoryViewModel. On creation it inflates the history layout and sets up the recycler
 * list with a vertical linear layout, a template selector and an adapter built on the activity's
 * binding context. The first menu action and the back button are both forwarded to the view model,
 * and the keyboard is hidden afterwards.
 */
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Programs.Abstractions
{
    public class BaseMeasureHistoryView<TMeasureViewModel> : BaseAlbevanActivity<TMeasureViewModel> where TMeasureViewModel : BaseMeasureHistoryViewModel
    {
        protected override int? MenuId => Resource.Menu.measure_history_menui;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.measure_history_activity);

            var recyclerView = FindViewById<MvxRecyclerViewX>(Resource.Id.recyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.HasFixedSize = true;
            recyclerView.ItemTemplateSelector = new MeasureHistoryTemplateSelector();
            // The binding context is cast to the Android interface that the adapter constructor
            // takes, and the cast throws if the context is of another type.
            recyclerView.Adapter = new MeasureHistoryRecyclerAdapter((IMvxAndroidBindingContext)BindingContext);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menuAction0)
            {
                ViewModel.ShowInfoCommand.Execute();
                CurrentFocus.HideKeyboard();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called here, so whether the screen closes depends on what
            // the view model does.
            ViewModel.OnBackPressed();
            CurrentFocus.HideKeyboard();
        }
    }
}
