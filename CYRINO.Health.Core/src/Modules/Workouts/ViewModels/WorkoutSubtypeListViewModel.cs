/*
 * Base class for training subtype list screens. It holds the header name and image, a fixed header
 * text style, the list of subtype rows and the command run when a row is clicked. Subclasses fill
 * these in.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{

    [BottomNavigation(TabBarType.Training)]
    public abstract class WorkoutSubtypeListViewModel : AlbevanViewModel , IWorkoutSubtypeListViewModel
    {
        private List<SubtypeWorkoutItem> _items;

        /// <summary>
        /// The new keyword hides the base class's Name member, so code that reads Name through a
        /// AlbevanViewModel reference gets the base value, not this one.
        /// </summary>
        public new string Name { get; set; }

        public string Image { get; set; }

        /// <summary>
        /// Each read builds a new XStyle.
        /// </summary>
        public XStyle HeaderStyle {
            get {
                return new XStyle
                {
                    Text = AppRes.ColorGuide.Gray4,
                    Text_Pressed = AppRes.ColorGuide.Gray4,
                    Text_Disabled = AppRes.ColorGuide.Gray4,

                    Background = AppRes.ColorGuide.Gray12,

                    Size = 27,
                    LetterSpacing = -0.1f,
                    LineHeight = 21,
                    Font = FontType.System_Light,
                };
            }
        }

        public List<SubtypeWorkoutItem> Items
        {
            get { return _items; }
            set
            {
                // SetProperty raises change notification, so a bound list refreshes when Items is
                // replaced. Changes made inside the list raise nothing.
                this.SetProperty(ref _items, value);
            }
        }

        /// <summary>
        /// A settable default. VideoWorkoutSubtypeListViewModel overrides it with a getter that
        /// builds a new command on each read.
        /// </summary>
        public virtual ICommand ItemClickCommand { get; set; }
    }
}
