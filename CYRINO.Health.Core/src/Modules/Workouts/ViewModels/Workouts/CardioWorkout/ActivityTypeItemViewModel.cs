/*
 * A selectable list item for one workout session type and its display name, with style presets for
 * a table row and for a dialog entry. Setting IsSelected switches Style and TextStyle between each
 * pair of presets and raises change notifications so bound views restyle. The constructor finishes
 * the dialog preset's text colour and size for the current platform.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Enums;
using MvvmCross.Core.ViewModels;
namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class ActivityTypeItemViewModel : MvxNotifyPropertyChanged
    {
        WorkoutSessionType _type;
        string _name;
        bool _isSelected;



        /// <summary>
        /// Returned by Style while selected: white text on the primary colour.
        /// </summary>
        public XStyle TableRowExpandedStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Background = ColorSettings.PrimaryColor,
            Background_Pressed = ColorSettings.PrimaryPressedColor,
            Background_Disabled = ColorSettings.PrimaryColor,
            Font = FontType.System_Regular,
            Size = 14
        };
        public XStyle TableRowExpandableStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 14
        };

		/// <summary>
		/// Text colours and size are left out here because the constructor sets them per platform.
		/// Each instance gets its own XStyle, so that change affects only this item.
		/// </summary>
		public XStyle DialogItemStyle { get; } = new XStyle
		{
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.System_Regular
        };
		/// <summary>
		/// The size matches the unselected dialog size set in the constructor: 14 on Android, 17
		/// otherwise.
		/// </summary>
		public XStyle DialogItemActiveStyle { get; } = new XStyle
		{
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.White,
			Text_Pressed = AppRes.ColorGuide.White,
			Text_Disabled = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = AppRes.Platform == PlatformType.Android ? 14 : 17
        };


        public ActivityTypeItemViewModel()
        {
			// On Android, for example, the unselected text is 54 percent transparent black at size
			// 14, and selecting the item switches it to white at the same size.
			if (AppRes.Platform == PlatformType.Android)
			{
				DialogItemStyle.Text = AppRes.ColorGuide.BlackTransparent54;
				DialogItemStyle.Text_Pressed = AppRes.ColorGuide.BlackTransparent54;
				DialogItemStyle.Text_Disabled = AppRes.ColorGuide.BlackTransparent54;
				DialogItemStyle.Size = 14;
			}
			else
			{
				DialogItemStyle.Text = AppRes.ColorGuide.Gray4;
				DialogItemStyle.Text_Pressed = AppRes.ColorGuide.Gray4;
				DialogItemStyle.Text_Disabled = AppRes.ColorGuide.Gray4;
				DialogItemStyle.Size = 17f;
			}
        }

        public bool IsSelected
        {
            get { return _isSelected;}
            set
            {
                // Style and TextStyle are computed from IsSelected and have no setters. Without
                // the explicit raises below, bound views would keep the old style. These raises
                // run on every set, even when the value is unchanged.
                SetProperty(ref _isSelected, value);

                RaisePropertyChanged(() => Style);
                RaisePropertyChanged(() => TextStyle);
                RaisePropertyChanged(() => Type);
            }
        }

        public string Name
        {
            get { return _name;}
            set{SetProperty(ref _name,value);}
        }

        public XStyle Style
        {
            get
            {
                // The row style follows selection: expanded when selected, expandable otherwise.
                if(IsSelected){return TableRowExpandedStyle;}
                return TableRowExpandableStyle;
            }
        }

        public XStyle TextStyle
        {
            get
            {
				// The dialog text style switches to the white active style when selected.
				if (IsSelected) { return DialogItemActiveStyle; }
				return DialogItemStyle;
            }

        }

        public WorkoutSessionType Type
        {
            get { return _type;}
            set{ SetProperty(ref _type,value);}
        }
    }
}
