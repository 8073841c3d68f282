/*
 * Base for full-screen MvvmCross dialog fragments with a bound layout that keep their view model
 * across recreation. On save, the view model's type is serialized to JSON and its saved state is
 * written into a nested bundle, under the two keys below. When OnCreateView gets saved state,
 * those keys are read back and the view model is loaded again through the view model loader before
 * the layout is bound. Both steps are skipped when a needed service cannot be resolved. The
 * generic subclass only types ViewModel.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace CYRINO.Health.Droid.Views.Main.Dialogs
{
    public abstract class BaseInterrupterDialogView : MvxAppCompatDialogFragment
    {
        public const string ViewModelRequestBundleKey = "__mvxViewModelType";
        public const string ViewModelBundleKey = "__mvxViewModel";

        protected virtual int Theme { get; } = Resource.Style.InterrupterDialogTheme;
        protected abstract int LayoutId { get; }
        /// <summary>
        /// Back presses and outside taps do not close the dialog unless a subclass overrides this;
        /// OnStart applies it.
        /// </summary>
        protected virtual bool IsCancelable => false;

        protected BaseInterrupterDialogView() { }

        protected BaseInterrupterDialogView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer) { }

        public override void OnStart()
        {
            base.OnStart();
            // -1 is MATCH_PARENT for width and height, stretching the window over the screen. This
            // is skipped while the activity is finishing.
            if (Activity != null && !Activity.IsFinishing) Dialog.Window.SetLayout(-1, -1);

            Cancelable = IsCancelable;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle((int) DialogFragmentStyle.Normal, Theme);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The retained fragment survives configuration changes. Saved state then mainly
            // matters when Android recreates the fragment.
            RetainInstance = true;
            if (savedInstanceState != null) 
                RestoreViewModelsFromBundle(savedInstanceState);

            // Restoring runs before the base call and BindingInflate, so the inflated layout binds
            // to the reloaded view model.
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(LayoutId, container, false);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            var controlledViewModel = ViewModel;
                
            // With no view model, nothing is saved here, and base.OnSaveInstanceState is not
            // called either.
            if (controlledViewModel == null)
                return;

            Mvx.TryResolve<IMvxSavedStateConverter> (out var stateConverter);
            Mvx.TryResolve<IMvxJsonConverter> (out var serializer);
            if (stateConverter != null && serializer != null)
            {
                var viewModelType = controlledViewModel.GetType();
                // The type is stored as a JSON string so that RestoreViewModelsFromBundle can
                // deserialize it back into a Type.
                var viewModelTypeString = serializer.SerializeObject(viewModelType);
                outState.PutString(ViewModelRequestBundleKey, viewModelTypeString);

                var bundle = this.CreateSaveStateBundle();

                var outBundle = new Bundle();
                stateConverter.Write(outBundle, bundle);

                outState.PutBundle(ViewModelBundleKey, outBundle);
            }

            base.OnSaveInstanceState(outState);
        }

        private void RestoreViewModelsFromBundle(Bundle savedInstanceState)
        {
            var viewModelTypeString = savedInstanceState.GetString(ViewModelRequestBundleKey);
            // A bundle without the type key, because nothing was saved or no converter resolved
            // then, leaves ViewModel as it is.
            if (string.IsNullOrEmpty(viewModelTypeString))
                return;

            Mvx.TryResolve<IMvxSavedStateConverter>(out var stateConverter);
            Mvx.TryResolve<IMvxJsonConverter>(out var serializer);
            Mvx.TryResolve<IMvxViewModelLoader>(out var loader);

            if (!(stateConverter != null && serializer != null && loader != null)) return;

            var viewModeType = serializer.DeserializeObject<Type>(viewModelTypeString);

            var bundleData = savedInstanceState.GetBundle(ViewModelBundleKey);
            var bundle = stateConverter.Read(bundleData);
            // The view model is rebuilt from a default request for its type, with the saved state
            // bundle passed to the loader.
            var request = MvxViewModelRequest.GetDefaultRequest(viewModeType);
            ViewModel = loader.LoadViewModel(request, bundle);
        }
    }

    public abstract class BaseInterrupterDialogView<TViewModel> : BaseInterrupterDialogView
        where TViewModel : IMvxViewModel
    {
        protected BaseInterrupterDialogView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer) { }

        protected BaseInterrupterDialogView() { }

        /// <summary>
        /// Hides the base property with a typed one; both read and write the same underlying view
        /// model.
        /// </summary>
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
