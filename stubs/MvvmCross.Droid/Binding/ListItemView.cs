// Stands in for MvvmCross.Binding.Droid.Views.IMvxListItemView and MvxListItemView: the view of one
// list item, a frame for its template inflated through its own binding context, whose data
// context is the item. The frame does not hold the inflated Content itself: a list adapter puts it
// in the frame, a pager adapter puts it in the pager.
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Core;

namespace MvvmCross.Binding.Droid.Views
{
    public interface IMvxListItemView : IMvxBindingContextOwner, IMvxDataConsumer
    {
        int TemplateId { get; }

        View Content { get; }
    }

    public class MvxListItemView : FrameLayout, IMvxListItemView
    {
        public MvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context)
        {
            TemplateId = templateId;
            BindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);
            Content = this.BindingInflate(templateId, parent, false);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public int TemplateId { get; }

        public View Content { get; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }
}
