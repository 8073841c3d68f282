using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.WeakSubscription;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// Holds one swipeable row per item of ItemsSource, in item order. The row content lives in
    /// fragments, so rows are built only while a fragment manager is set; they are rebuilt
    /// whenever the source is set or changes.
    /// </summary>
    [Register("common.BindableLinearLayout")]
    public class BindableLinearLayout : LinearLayout
    {
        private FragmentManager _fragmentManager;
        private IEnumerable _itemsSource;
        private IDisposable _subscription;

        public BindableLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The layout of a row's content.
        /// </summary>
        public int ItemTemplateId { get; set; }

        public void SetFragmentManager(FragmentManager fragmentManager)
        {
            _fragmentManager = fragmentManager;
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _subscription?.Dispose();
                _subscription = null;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged observable)
                    _subscription = observable.WeakSubscribe(OnItemsSourceCollectionChanged);
                Refill();
            }
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refill();

        /// <summary>
        /// Row ids count from 1 in item order; a row finds the fragments it had before by its id.
        /// </summary>
        private void Refill()
        {
            RemoveAllViews();
            if (_fragmentManager == null || _itemsSource == null)
                return;

            var rowId = 0;
            foreach (var item in _itemsSource)
            {
                AddView(new SwipeListItemView(Context, _fragmentManager, item as MvxViewModel, ++rowId, ItemTemplateId, 0));
            }
        }
    }
}
