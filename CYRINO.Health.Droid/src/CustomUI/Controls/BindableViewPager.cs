using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Droid.ResourceHelpers;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// A pager over a bindable adapter: the bound ItemsSource and the layout's item template go to
    /// whichever adapter is set, and each page selection runs PageSelected with the page position.
    /// </summary>
    [Register("common.BindableViewPager")]
    public class BindableViewPager : ViewPager
    {
        private IEnumerable _itemsSource;
        private readonly int _itemTemplateId;

        public BindableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            // A pager from a layout has its adapter at once (views may set their own later).
            Adapter = new MvxBindablePagerAdapter(context);
            base.PageSelected += (sender, args) => PageSelected?.Execute(args.Position);
        }

        public new ICommand PageSelected { get; set; }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                if (Adapter != null)
                    Adapter.ItemsSource = value;
            }
        }

        /// <summary>
        /// The layout's template and the source bound before the adapter came are handed to it
        /// before the pager asks it for pages.
        /// </summary>
        public new MvxBindablePagerAdapter Adapter
        {
            get => base.Adapter as MvxBindablePagerAdapter;
            set
            {
                if (value != null && _itemTemplateId != 0)
                    value.ItemTemplateId = _itemTemplateId;
                if (value != null && _itemsSource != null)
                    value.ItemsSource = _itemsSource;
                base.Adapter = value;
            }
        }
    }
}
