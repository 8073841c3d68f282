/*
 * Wraps a circle page indicator so that it follows a ViewPager's adapter. Binding a pager
 * registers a data-set observer on that pager's adapter. On each adapter change, the observer
 * hides the indicator when the adapter has one page or none and shows it otherwise. Dispose
 * unregisters the observer. Two methods exported to Java report the page count and the current
 * page as strings.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Java.Interop;
using CYRINO.Health.Core.Extensions;
using CYRINO.Mobile.Util;
using Object = Java.Lang.Object;

namespace CYRINO.Health.Droid.CustomUI.Controls.ViewPagerIndicator
{
    [Register("common.ViewPagerIndicator")]
    public class ViewPagerIndicator : CirclePagerIndicatorX
    {
        
        /// <summary>
        /// Created once in the constructor and attached to the adapter by SetViewPager; Dispose
        /// detaches and releases it.
        /// </summary>
        private Android.Database.DataSetObserver _datasetObserver;
        public ViewPager ViewPager { get; private set; }

        public ViewPagerIndicator(Context context) : this(context, attrs: null)
        {
        }

        public ViewPagerIndicator(Context context, IAttributeSet attrs) : this(context, attrs, Resource.Attribute.vpiCirclePageIndicatorStyle)
        {
        }
        
        public ViewPagerIndicator(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _datasetObserver = new ViewPagerIndicatorDataSetObserver(this);
        }

        public void SetViewPager(ViewPager viewPager)
        {
            ViewPager = viewPager;
            // The pager must already have an adapter, because Adapter is dereferenced here to
            // attach the observer.
            ViewPager.Adapter.RegisterDataSetObserver(_datasetObserver);
            base.SetViewPager(ViewPager);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Skipped when no pager was bound or it has no adapter; any error is logged
                    // and swallowed so that base.Dispose still runs.
                    if (ViewPager?.Adapter != null)
                    {
                        ViewPager.Adapter.UnregisterDataSetObserver(_datasetObserver);
                        _datasetObserver.Dispose();
                        _datasetObserver = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex.TraceMessage());
                }
            }
            
            base.Dispose(disposing);
        }
        
        private class ViewPagerIndicatorDataSetObserver : Android.Database.DataSetObserver
        {
            private readonly ViewPagerIndicator _indicator;

            public ViewPagerIndicatorDataSetObserver(ViewPagerIndicator indicator)
            {
                _indicator = indicator;
            }

            public override void OnChanged()
            {
                base.OnChanged();

                if (_indicator.ViewPager != null)
                {
                    // With two or more pages the indicator is Visible; with one page or none it is
                    // Gone.
                    var a = _indicator.ViewPager.Adapter.Count > 1 ? ViewStates.Visible : ViewStates.Gone;
                    _indicator.Visibility = a;
                }
            }
        }
        
        [Export("getCardsCount")]
        public string GetCardsCount()
        {
            // Exported to Java under this name; the count is returned as text, for example "3".
            return ViewPager.Adapter.Count.ToString();
        }

        [Export("getCurrentCardIndex")]
        public string GetCurrentCardIndex()
        {
            return ViewPager.CurrentItem.ToString();
        }
    }
}
