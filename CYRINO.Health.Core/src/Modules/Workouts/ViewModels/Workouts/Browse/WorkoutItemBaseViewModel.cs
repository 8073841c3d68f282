/*
 * Base for items in the browse workout list. It holds the fields the list cells bind to and the
 * fixed styles they use, and leaves Selected to each subclass; BrowseWorkoutViewModel's
 * WorkoutSelectedCommand calls Selected when an item is tapped. The properties with backing fields
 * raise a change notification on every set, even when the value is unchanged. The auto-properties
 * raise none, so changing them after binding does not update the view.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse
{
    public abstract class WorkoutItemBaseViewModel : AlbevanViewModel
    {
        /// <summary>
        /// Matched by BrowseWorkoutViewModel against the filter ids to decide which items stay
        /// visible while a filter is set.
        /// </summary>
        public string WorkoutId { get; set; }

        int _id;

        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        string _subtitle;

        public string Subtitle
        {
            get { return _subtitle; }
            set
            {
                _subtitle = value;
                RaisePropertyChanged(() => Subtitle);
            }
        }

        string _formattedDuration;

        public string FormattedDuration
        {
            get { return _formattedDuration; }
            set
            {
                _formattedDuration = value;
                RaisePropertyChanged(() => FormattedDuration);
            }
        }

        public DateTime DateCreated { get; set; }

        public string Description { get; set; }

        public string DetailedDescription { get; set; }

        List<PoolItem> _tags;

        public List<PoolItem> Tags
        {
            get { return _tags; }
            set
            {
                _tags = value;
                RaisePropertyChanged(() => Tags);
            }
        }

        PoolItem _featuredTag;

        public PoolItem FeaturedTag
        {
            get { return _featuredTag; }
            set
            {
                _featuredTag = value;
                RaisePropertyChanged(() => FeaturedTag);
            }
        }

        public WorkoutType WorkoutType { get; set; }

        public ICommand WorkoutSelectedCommand { get; set; }

        public bool WithoutCardioMonitor { get; set; }

        protected WorkoutItemBaseViewModel()
        {
            // Created here so subclass constructors can add tags straight away; replacing the list
            // through the setter notifies the view, while adding to it does not.
            Tags = new List<PoolItem>();
        }

        /// <summary>
        /// Created once per item, with the same gray text on a transparent background in normal,
        /// pressed and disabled states, so the name keeps its look when tapped.
        /// </summary>
        public XStyle NameLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.System_Bold,
            Size = 12f
        };

        public XStyle TimeAndDifficultyStyle
        {
            get
            {
                return AppRes.Styles.Caption2;
            }
        }

        public XStyle LayoutStyle
        {
            get
            {
                return AppRes.StyleGuide.SingleLineLayoutItemStyle;
            }
        }

        public XColor DividerColor
        {
            get
            {
                return AppRes.ColorGuide.Gray10;
            }
        }

        /// <summary>
        /// Called when the item is tapped; each subclass decides what to open.
        /// </summary>
        public abstract void Selected();
    }
}
