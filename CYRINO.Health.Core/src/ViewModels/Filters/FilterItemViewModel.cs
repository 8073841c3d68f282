/*
 * A selectable filter option with an id, a label for the list and a separate label for its chip.
 * Order sets its place when a header expands, while Compare orders items put back into the list by
 * Name.
 */
using System;
using CYRINO.Health.Core.Resources;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.ViewModels.Filters
{

    public class FilterItemViewModel : FilterItemBase
    {
        private bool _enabled = true;

        public FilterItemViewModel()
        {
            
        }

        public FilterItemViewModel(int id, string name, string selectedName)
        {
            Id = id;
            Name = name;
            SelectedName = selectedName;
        }

        public FilterItemViewModel(int id, string name, string selectedName, int filterType) : this(id, name, selectedName)
        {
            FilterType = filterType;
        }


        public int Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string SelectedName { get; set; }
        
        public virtual int Count { get; set; }

        public double Order { get; set; }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                RaisePropertyChanged(() => Enabled);
            }
        }

        /// <summary>
        /// The comparison is ordinal, so uppercase letters sort before lowercase: "Zumba" comes
        /// before "abs".
        /// </summary>
        public virtual int Compare(FilterItemViewModel other)
        {
            return String.CompareOrdinal(Name, other.Name);
        }

        public virtual XStyle Style => AppRes.StyleGuide.ExpandedSubItemStyle;
        public XStyle BackgroundStyle => AppRes.StyleGuide.SingleLineLayoutItemStyle;

        public XColor DividerColor => AppRes.ColorGuide.Gray10;

        public override string GetUniqName()
        {
            // Concatenates the Id, the trimmed lower-cased Name and the type. For example, id 3,
            // name " Yoga " and type 1 give "3yoga1"; a null Name contributes nothing.
            return Id.ToString() + Name?.Trim().ToLower() + FilterType.ToString();
        }
    }
}
