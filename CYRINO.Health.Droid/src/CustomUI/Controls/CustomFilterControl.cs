/*
 * A frame control that inflates a template containing a RecyclerView and sets up a vertical list
 * on it. The list is bound through a CustomFilterAdapter that uses this control's binding context.
 * Only the constructor without a template id performs this setup; the other leaves ListView null.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using Android.Support.V7.Widget;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.CustomFilterControl")]
    public class CustomFilterControl : MvxFrameControl
    {
        public MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView ListView { get; private set; }
        /// <summary>
        /// Virtual, so a subclass override decides which layout the constructor inflates.
        /// </summary>
        protected virtual int TemplateID => Resource.Layout.control_custom_filter;

        public CustomFilterControl(Context context, IAttributeSet attrs) : base(context, attrs) {

            // BindingInflate attaches the inflated layout's bindings to this control's binding
            // context. The layout is added as a child separately on the next line.
            var view = this.BindingInflate(TemplateID, null, false);
            AddView(view);
            ListView = view.FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.recycler_view);

            var layoutManager = new LinearLayoutManager(Context);
            // LinearLayoutManager lays items out vertically by default.
            ListView.SetLayoutManager(layoutManager);

            // The adapter receives the same binding context, cast to the Android binding context
            // type, so item bindings resolve against this control's data.
            ListView.Adapter = new CustomFilterAdapter((IMvxAndroidBindingContext)BindingContext);
        }

        /// <summary>
        /// This constructor does not inflate TemplateID, so ListView keeps its null default.
        /// </summary>
        public CustomFilterControl(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs) { }
    }
}
