/*
 * Shows QAProgramSynchronizerViewModel in a back-navigation fragment placed in the root content
 * frame with fade transitions. The fragment inflates view_qa_program_synchronizer, and its
 * bindings carry the behaviour. The OnCreateView override adds nothing beyond the base fragment.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;

namespace CYRINO.Health.Droid.Views.QASettings
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
    Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]

    public class QAProgramSynchronizerView : BaseBackNavigationFragment<QAProgramSynchronizerViewModel>
    {
        /// <summary>
        /// The base fragment inflates and binds this layout.
        /// </summary>
        protected override int FragmentLayoutId => Resource.Layout.view_qa_program_synchronizer;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Returns the base fragment's bound view unchanged, so the result is the same as not
            // overriding.
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
