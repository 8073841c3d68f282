/*
 * Bottom sheet dialog fragment that keeps its MvvmCross view model across state loss by hand.
 * OnSaveInstanceState writes the view model's type as JSON and its saved state as a nested bundle
 * under the two keys. OnCreateView reads them back and reloads the view model before inflating the
 * bound layout. The converter and loader services come from the Mvx container at construction, so
 * they must be registered before any instance is created.
 */
using Android.App;
using Android.OS;
using Android.Views;

using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Support.Design;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace CYRINO.Health.Droid.Views.Main.BottomSheets
{
    public abstract class BaseBottomSheetMvxDialogFragment : MvxBottomSheetDialogFragment
    {
        /// <summary>
        /// Bundle keys shared by save and restore; changing either one makes bundles saved under
        /// the old key unreadable.
        /// </summary>
        public const string ViewModelRequestBundleKey = "__mvxViewModelType";

        public const string ViewModelBundleKey = "__mvxViewModel";

        private readonly IMvxJsonConverter _mvxJsonConverter;

        private readonly IMvxSavedStateConverter _mvxSavedStateConverter;

        private readonly IMvxViewModelLoader _mvxViewModelLoader;

        protected BaseBottomSheetMvxDialogFragment()
        {
            _mvxJsonConverter = Mvx.Resolve<IMvxJsonConverter>();
            _mvxSavedStateConverter = Mvx.Resolve<IMvxSavedStateConverter>();
            _mvxViewModelLoader = Mvx.Resolve<IMvxViewModelLoader>();
        }

        protected abstract int LayoutId { get; }

        /// <summary>
        /// Defaults to false; subclasses override it to allow dismissing by back press or an
        /// outside tap.
        /// </summary>
        protected virtual bool IsCancelable { get; }

        public override void OnStart()
        {
            base.OnStart();

            // Applied on every start, after SetupDialog has made the dialog non-cancelable, so the
            // subclass's value is the one in force while the dialog is shown.
            Cancelable = IsCancelable;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Keeps this fragment instance across configuration changes.
            RetainInstance = true;

            if (savedInstanceState != null)
            {
                // Runs before the base call so the view model is in place before the layout is
                // bound.
                RestoreViewModelsFromBundle(savedInstanceState);
            }

            base.OnCreateView(inflater, container, savedInstanceState);

            // The base's view is discarded; the layout from LayoutId is inflated with bindings to
            // the view model instead.
            return this.BindingInflate(LayoutId, container, false);
        }

        public override void SetupDialog(Dialog dialog, int style)
        {
            base.SetupDialog(dialog, style);
            dialog.SetCancelable(false);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            if (ViewModel == null)
            {
                return;
            }

            var serializedViewModelType = _mvxJsonConverter.SerializeObject(ViewModel.GetType());
            outState.PutString(ViewModelRequestBundleKey, serializedViewModelType);
            // The view model's saved state is collected, then converted into a nested Android
            // bundle.
            var bundle = this.CreateSaveStateBundle();

            var savedStateBundle = new Bundle();
            _mvxSavedStateConverter.Write(savedStateBundle, bundle);
            outState.PutBundle(ViewModelBundleKey, savedStateBundle);

            base.OnSaveInstanceState(outState);
        }

        private void RestoreViewModelsFromBundle(Bundle savedInstanceState)
        {
            var savedviewmodel = savedInstanceState.GetString(ViewModelRequestBundleKey);

            // Bundles saved without a view model carry no type string, so nothing is restored.
            if (string.IsNullOrEmpty(savedviewmodel))
            {
                return;
            }

            var viewModelType = _mvxJsonConverter.DeserializeObject<System.Type>(savedviewmodel);

            var bundle = savedInstanceState.GetBundle(ViewModelBundleKey);
            // An empty state bundle leaves ViewModel unset even when the type was read.
            if (!bundle.IsEmpty)
            {
                var state = _mvxSavedStateConverter.Read(bundle);
                var vmRequest = MvxViewModelRequest.GetDefaultRequest(viewModelType);
                ViewModel = _mvxViewModelLoader.LoadViewModel(vmRequest, state);
            }
        }
    }

    /// <summary>
    /// Typed view of the base ViewModel. Reading it throws InvalidCastException if a view model of
    /// another type was assigned or restored.
    /// </summary>
    public abstract class BaseBottomSheetMvxDialogFragment<TViewModel> : BaseBottomSheetMvxDialogFragment
        where TViewModel : MvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
