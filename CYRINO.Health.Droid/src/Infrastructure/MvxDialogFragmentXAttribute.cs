using MvvmCross.Droid.Views.Attributes;

namespace CYRINO.Health.Droid.Infrastructure {

    /// <summary>
    /// Takes no parameters and passes fixed base arguments; the presenter registers it to the same
    /// action as the stock dialog attribute.
    /// </summary>
    public class MvxDialogFragmentXAttribute : MvxDialogFragmentPresentationAttribute
    {
        public MvxDialogFragmentXAttribute()
            : base(true, null, true)
        {
        }
    }
}
