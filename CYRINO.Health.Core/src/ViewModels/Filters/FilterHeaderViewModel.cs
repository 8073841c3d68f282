/*
 * Accordion header for one filter type that holds the full set of that type's items in Filters.
 * CustomFilterViewModel reads this set when expanding and sets Expanded when expanding or
 * collapsing. Changing Expanded also re-notifies the icon and text style, since both are derived
 * from it.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels.Filters
{
    public class FilterHeaderViewModel : FilterItemBase
    {
        protected ObservableRangeCollection<FilterItemViewModel> _filters;

        public FilterHeaderViewModel(int filterType)
        {
            // Filters starts as an empty collection, so the expand path can read it before any
            // items are added.
            Filters = new ObservableRangeCollection<FilterItemViewModel>();
            FilterType = filterType;
        }

        public ObservableRangeCollection<FilterItemViewModel> Filters
        {
            get { return _filters; }
            set
            {
                _filters = value;
                RaisePropertyChanged(() => Filters);
            }
        }

        private bool _expanded;

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                RaisePropertyChanged(() => Expanded);
                RaisePropertyChanged(() => AddImage);
                RaisePropertyChanged(() => TextStyle);
            }
        }

        public XStyle TextStyle
        {
            get
            {
                return !Expanded ? AccordionCollapsedStyle : AccordionExpandedStyle;
            }
        }

        public string AddImage => Expanded ? "icon_collapse_white" : "icon_expand_green";
        
        public virtual string Name { get; set; }

        /// <summary>
        /// The identity is Name followed by the type number. For example, Name "Level" with type 2
        /// gives "Level2", which Equals and GetHashCode rely on.
        /// </summary>
        public override string GetUniqName()
        {
            return Name + FilterType.ToString();
        }

        protected virtual XStyle AccordionExpandedStyle => AppRes.StyleGuide.AccordionExpandedStyle;

        protected virtual XStyle AccordionCollapsedStyle => AppRes.StyleGuide.AccordionCollapsedStyle;

        public virtual XColor PlusViewColor => AppRes.ColorGuide.Green;
    }
}
