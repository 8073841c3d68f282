/*
 * Base for filter entries whose equality is defined by the GetUniqName string. This lets
 * collection lookups and removals match distinct instances that describe the same filter.
 */
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.ViewModels.Filters
{
    public abstract class FilterItemBase : MvxNotifyPropertyChanged
    {
        public abstract string GetUniqName();

        public virtual int FilterType { get; set; }

        public override bool Equals(object obj)
        {
            var item = obj as FilterItemBase;

            return item != null && (item.GetUniqName() == this.GetUniqName());
        }

        /// <summary>
        /// XOR of the characters keeps equal names at equal hashes, but "ab" and "ba" also collide.
        /// </summary>
        public override int GetHashCode()
        {
            var name = GetUniqName();
            var hash = 0;

            foreach (var c in name)
            {
                hash ^= c;
            }

            return hash;
        }

        public virtual ICommand SelectCommand { get; set; }

    }
}
