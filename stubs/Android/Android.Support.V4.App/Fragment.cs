// Stands in for Android.Support.V4.App.Fragment: a part of a screen whose lifecycle its FragmentManager
// moves along with the activity (or parent fragment) that holds it.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;
        internal int State;
        internal int ContainerId;
        FragmentManager childFragmentManager;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Bundle Arguments { get; set; }
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public FragmentManager FragmentManager { get; internal set; }
        public Fragment ParentFragment { get; internal set; }
        public FragmentManager ChildFragmentManager => childFragmentManager ?? (childFragmentManager = new FragmentManager(Activity, this));
        public View View { get; internal set; }
        public int Id => ContainerId;
        public string Tag { get; internal set; }
        public bool IsAdded { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible;
        bool hasOptionsMenu;
        public bool HasOptionsMenu { get => hasOptionsMenu; set => SetHasOptionsMenu(value); }
        /// <summary>
        /// Nothing here reads this flag; the real manager keeps a retained fragment alive across
        /// configuration changes.
        /// </summary>
        public bool RetainInstance { get; set; }
        public virtual bool UserVisibleHint { get; set; } = true;
        public Java.Lang.Object SharedElementEnterTransition { get; set; }
        public Java.Lang.Object SharedElementReturnTransition { get; set; }
        public Android.Content.Res.Resources Resources => Activity.Resources;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);
        public string GetString(int resId) => Resources.GetString(resId);
        public void SetHasOptionsMenu(bool hasMenu)
        {
            hasOptionsMenu = hasMenu;
            if (IsAdded && !IsHidden)
                Activity?.InvalidateOptionsMenu();
        }

        internal FragmentManager ChildManagerIfAny => childFragmentManager;

        public virtual void OnAttach(Context context) { }
        /// <summary>
        /// The manager here calls both overloads; the real one calls only OnAttach(Context), whose
        /// base version calls this one.
        /// </summary>
        public virtual void OnAttach(Android.App.Activity activity) { }
        /// <summary>
        /// The manager here always passes null, so nothing is restored.
        /// </summary>
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        // Lets DialogFragment make its dialog before the view is made.
        internal virtual void BeforeCreateView() { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        // Every permission is granted; the answer comes back on the main loop.
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Handler.Main.Post(() => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => Permission.Granted)));

        /// <summary>
        /// Always false here, since every request is granted; the real answer depends on earlier
        /// denials.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
    }
}
