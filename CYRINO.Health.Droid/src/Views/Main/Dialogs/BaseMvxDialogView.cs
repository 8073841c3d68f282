/*
 * Base for MvvmCross dialog fragments whose view model returns a result. It builds an AppCompat
 * alert dialog, optionally inflating and binding a layout into it. When destroyed, it tells the
 * view model whether the dialog is really going away. IsCollapsed links the lifecycle calls:
 * OnSaveInstanceState sets it and OnResume clears it, so OnDestroy can tell a saved, backgrounded
 * dialog from one still in use. Subclasses can adjust the builder through SetupBuilder.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using CYRINO.Health.Droid.Infrastructure;

namespace CYRINO.Health.Droid.Views.Main.Dialogs
{
	[MvxDialogFragmentX]
	public abstract class BaseMvxDialogView<TViewModel, TResult> : MvxAppCompatDialogFragment<TViewModel>
		where TViewModel : MvxViewModelResult<TResult> where TResult : class
	{
		/// <summary>
		/// Marker layout id meaning no custom view is inflated; the parameterless constructor
		/// passes it.
		/// </summary>
		private const int EmptyLayoutId = -1;

		protected bool IsCollapsed;

		public int LayoutId { get; }

		protected BaseMvxDialogView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected BaseMvxDialogView() : this(EmptyLayoutId)
		{
		}

		protected BaseMvxDialogView(int layoutId)
		{
			LayoutId = layoutId;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetStyle(StyleNormal, Resource.Style.ThemeBaseDialog);
			
			// A dialog being re-created from saved state is dismissed instead of restored.
			if (savedInstanceState != null)
			{
				Dismiss();
			}
		}

		public override void OnResume()
		{
			IsCollapsed = false; // set to false when dialog is started, so that we know if window is was paused or not
			base.OnResume();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			// The flag passed is true when the fragment is being removed, the activity is null or
			// finishing, or state was saved since the last resume.
			ViewModel?.ViewDestroy(IsRemoving || Activity == null || Activity.IsFinishing || IsCollapsed);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			IsCollapsed = true; // set to true when view calls onSaveInstanceState(), so that we know if window is was paused or not
			base.OnSaveInstanceState(outState);
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			AlertDialog.Builder builder = GetBuilder();

			View view = InflateLayout();
			if (view != null)
			{
				builder.SetView(view);
			}

			return builder.Create();
		}

		protected AlertDialog.Builder GetBuilder()
		{
			return GetBuilder(Theme);
		}

		protected AlertDialog.Builder GetBuilder(int theme)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(Activity, theme);
			return SetupBuilder(builder);
		}

		/// <summary>
		/// Hook for subclasses. By default it returns the builder unchanged, and its return value
		/// is what GetBuilder hands on.
		/// </summary>
		protected virtual AlertDialog.Builder SetupBuilder(AlertDialog.Builder builder)
		{
			return builder;
		}

		private void EnsureBindingContextIsSet()
		{
			if (BindingContext == null)
			{
				// Binding needs a context built on the activity's inflater. An existing Android
				// binding context only has its inflater holder replaced with one for the current
				// activity.
				BindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflaterHolder(Activity.LayoutInflater), DataContext);
			}
			else
			{
				if (BindingContext is IMvxAndroidBindingContext bindingContext)
				{
					bindingContext.LayoutInflaterHolder = new MvxSimpleLayoutInflaterHolder(Activity.LayoutInflater);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ClearAllBindings();
			}

			base.Dispose(disposing);
		}

		private View InflateLayout()
		{
			if (LayoutId != EmptyLayoutId)
			{
				EnsureBindingContextIsSet();
				return this.BindingInflate(LayoutId, null);
			}

			return null;
		}
	}
}
