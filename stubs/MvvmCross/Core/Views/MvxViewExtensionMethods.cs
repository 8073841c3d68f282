// Stands in for the MvvmCross.Core.Views view extension CreateSaveStateBundle: the view model's saved
// state in a new bundle.
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public static class MvxViewExtensionMethods
    {
        public static IMvxBundle CreateSaveStateBundle(this IMvxView view)
        {
            var bundle = new MvxBundle();
            view.ViewModel?.SaveState(bundle);
            return bundle;
        }
    }
}
