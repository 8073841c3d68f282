// Stands in for the MvvmCross.Binding.Droid.Views views: MvxListView (a list whose rows come from an
// IMvxAdapter; ItemClick runs a command with the tapped item), MvxLinearLayout (a linear layout that
// holds one child per item of its adapter, rebuilt when the items change), MvxFrameControl (a frame
// with its own binding context and an optional template inflated as its Content) and MvxImageView.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Core;

namespace MvvmCross.Binding.Droid.Views
{
    public class MvxListView : ListView
    {
        /// <summary>
        /// The template is never read from the layout here, so ItemTemplateId stays 0 (text rows)
        /// until it is set. MvxListView reads the MvxItemTemplate attribute in its constructor and
        /// gives it to the adapter.
        /// </summary>
        public MvxListView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs)
        {
            Adapter = adapter;
            base.ItemClick += (sender, e) => ExecuteCommandOnItem(ItemClick, e.Position);
        }

        protected MvxListView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A new adapter takes over the items and template of the one before it.
        /// </summary>
        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value)
                {
                    return;
                }

                if (existing != null && value != null)
                {
                    value.ItemsSource = existing.ItemsSource;
                    value.ItemTemplateId = existing.ItemTemplateId;
                }

                base.Adapter = value;
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter.ItemTemplateId;
            set => Adapter.ItemTemplateId = value;
        }

        public new ICommand ItemClick { get; set; }

        protected virtual void ExecuteCommandOnItem(ICommand command, int position)
        {
            var item = Adapter?.GetRawItem(position);
            if (command != null && item != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }
    }

    public class MvxLinearLayout : LinearLayout
    {
        private IMvxAdapterWithChangedEvent _adapter;

        /// <summary>
        /// As with MvxListView, this stub does not read MvxItemTemplate from the layout, unlike
        /// MvxLinearLayout, which sets the adapter's ItemTemplateId from it.
        /// </summary>
        public MvxLinearLayout(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapterWithChangedEvent(context))
        {
        }

        public MvxLinearLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter)
            : base(context, attrs)
        {
            Adapter = adapter;
        }

        protected MvxLinearLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A new adapter takes over the items and template of the one before it.
        /// </summary>
        public IMvxAdapterWithChangedEvent Adapter
        {
            get => _adapter;
            protected set
            {
                var existing = _adapter;
                if (existing == value)
                {
                    return;
                }

                if (existing != null)
                {
                    existing.DataSetChanged -= AdapterOnDataSetChanged;
                    if (value != null)
                    {
                        value.ItemsSource = existing.ItemsSource;
                        value.ItemTemplateId = existing.ItemTemplateId;
                    }
                }

                _adapter = value;
                if (_adapter != null)
                {
                    _adapter.DataSetChanged += AdapterOnDataSetChanged;
                }

                Refill();
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter.ItemTemplateId;
            set => Adapter.ItemTemplateId = value;
        }

        /// <summary>
        /// Every change rebuilds all children in this stub. MvxLinearLayout adds, removes, replaces
        /// or moves only the affected children for those actions, and rebuilds only on Reset.
        /// </summary>
        private void AdapterOnDataSetChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refill();
        }

        private void Refill()
        {
            RemoveAllViews();
            var count = _adapter?.Count ?? 0;
            for (var position = 0; position < count; position++)
            {
                AddView(_adapter.GetView(position, null, this));
            }
        }
    }

    public class MvxFrameControl : FrameLayout, IMvxBindingContextOwner, IMvxDataConsumer
    {
        /// <summary>
        /// The template is always 0 here, so nothing is inflated. MvxFrameControl reads its
        /// MvxTemplate attribute for this argument.
        /// </summary>
        public MvxFrameControl(Context context, IAttributeSet attrs)
            : this(0, context, attrs)
        {
        }

        /// <summary>
        /// A template other than 0 is inflated at once, as Content, through this control's binding context.
        /// </summary>
        public MvxFrameControl(int templateId, Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            BindingContext = new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));
            if (templateId != 0)
            {
                Content = this.BindingInflate(templateId, this, false);
                AddView(Content);
            }
        }

        protected MvxFrameControl(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; }

        protected View Content { get; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }

    /// <summary>
    /// An image view the app's own image views derive from; they use its constructors only.
    /// </summary>
    public class MvxImageView : ImageView
    {
        public MvxImageView(Context context)
            : base(context)
        {
        }

        public MvxImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public MvxImageView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// defStyleRes is dropped here. ImageView's four-argument constructor would apply it.
        /// </summary>
        public MvxImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected MvxImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
