/*
 * Bound linear layout that always renders its items through a ProgramsListAdapter built from the
 * inflating context, in place of the default adapter.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Programs.CustomUI
{
    [Register("lt.program.droid.customui.ProgramsLinearLayout")]
    public class ProgramsLinearLayout : MvxLinearLayout
    {
        public ProgramsLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs, new ProgramsListAdapter(context)) { }
    }
}
