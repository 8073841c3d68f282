/*
 * Abstract base for health-assessment answer items. It carries an id, title, image path, a choose
 * command, a style and a flag named Last. Each subclass decides through IsValueSet whether the
 * user has given a value.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements
{
    public abstract class BaseHAItem: MvxViewModel
    {
        public int Id { get; set; }
        public virtual string ImagePath { get; set; }

        public string Title { get; set; }

        public virtual ICommand ChooseItem { get; set; }

        public abstract bool IsValueSet { get; }

        public bool Last { get; set; }

        public virtual XStyle Style { get; } = new XStyle();

        /// <summary>
        /// Does nothing here. Subclasses override it to put their value back to the unset state.
        /// </summary>
        public virtual void SetDefault()
        {
        }
    }
}
