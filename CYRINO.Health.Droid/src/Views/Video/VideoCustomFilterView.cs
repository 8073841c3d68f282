/*
 * Filter customization screen with one apply menu item whose enabled state is bound to the view
 * model's ApplyButtonEnabled. The bound value is kept in _enabled so that it survives until the
 * menu exists and can be reapplied whenever the menu is prepared. Apply runs the view model's
 * filter after a short delay. Back always runs CancelCommand and reports the press as handled.
 */
using System.Threading.Tasks;
using Android.Views;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.BindingContext;
using Android.Runtime;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters;
using CYRINO.Health.Droid.Infrastructure;

namespace CYRINO.Health.Droid.Views.Video
{
    [Register("lt.video.droid.views." + nameof(VideoCustomFilterView))]
    [MvxViewFor(typeof(VideoCustomFilterViewModel))]
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel), Resource.Id.content_frame_container, true, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)]
    public class VideoCustomFilterView : BaseBackNavigationFragment<VideoCustomFilterViewModel>
    {
        protected override int? MenuId => Resource.Menu.fragment_apply_only;
        /// <summary>
        /// Apply menu item, looked up in OnPrepareOptionsMenu and null until then.
        /// </summary>
        private IMenuItem _applyButton;
        
        /// <summary>
        /// Last value pushed by the binding, kept so it can be applied once the menu item exists.
        /// </summary>
        private bool _enabled;

        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_video_filter_customize;

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                // If the binding fires before OnPrepareOptionsMenu has set _applyButton, the value is applied there.
                _applyButton?.SetEnabled(_enabled);
            }
        }

        protected override void OnBindViewModel(MvxFluentBindingDescriptionSet<BaseHealthFragment<VideoCustomFilterViewModel>, VideoCustomFilterViewModel> bindingSet)
        {
            // Binds the view model's ApplyButtonEnabled to Enabled, which stores the value and
            // updates the menu item.
            bindingSet.Bind(this)
                .For(v => v.Enabled)
                .To(vm => vm.ApplyButtonEnabled);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            _applyButton = menu.FindItem(Resource.Id.action_apply);
            // Applies the last bound state each time the menu is prepared; later binding
            // updates change it again.
            _applyButton.SetEnabled(_enabled);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The apply tap is reported as handled at once, while the filter is applied after the
            // delay.
            if (item.ItemId == Resource.Id.action_apply)
            {
                ApplyFilter();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override Task<bool> OnBackPressed()
        {
            // Back always runs the view model's cancel command and returns true, so the press
            // counts as handled.
            ViewModel.CancelCommand.Execute(null);

            return Task.FromResult(true);
        }
        
        async void ApplyFilter()
        {
            // Applies the filter 100 ms after the tap; the caller does not wait, because the
            // method is async void.
            await Task.Delay(100);

            ViewModel.ApplyFilter();
        }
    }
}
