/*
 * Gives each program section's row in a bound list a nested RecyclerView whose view Id is offset
 * by that section's program type. After the base class creates the bindable row, the Id is
 * changed, so nested lists from sections with different program types do not share an Id.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.Droid.Views;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class ProgramsListAdapter : MvxAdapterWithChangedEvent
    {
        public ProgramsListAdapter(Context context) : base(context)
        {
        }

        public ProgramsListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            var view = base.CreateBindableView(dataContext, parent, templateId);

            var recyclerView = view.Content.FindViewById<MvxRecyclerViewX>(Resource.Id.programslist_item_recycler_view);  
            // The data context must be a ProgramSectionViewModel, or the cast throws. Example: a
            // base Id of N and ProgramType 2 give the Id N+2.
            recyclerView.Id += (int)((ProgramSectionViewModel)dataContext).ProgramType;

            return view;
        }
    }
}
