/*
 * Holds the text, flags and continue command for one page of the coaching intro pager, plus the
 * text and button styles a page view binds to. The owning list sets the plain properties when it
 * creates each item. They are auto-properties, so changing them after binding raises no
 * PropertyChanged.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;
using System;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels
{
    public class CoachingOverviewItemViewModel : MvxNotifyPropertyChanged
    {
		public string Title { get; set; }

		public string Description { get; set; }

		public string ContinueButtonTitle { get; set; }

        /// <summary>
        /// Zero-based position of this page in the owner's list.
        /// </summary>
        public int Index { get; set; }

		/// <summary>
		/// True only on the final page, whose continue press closes the screen instead of
		/// advancing.
		/// </summary>
		public bool IsLastPage { get; set; }

		public bool IsImageVisible { get; set; }

		public ICommand ContinueCommand { get; set; }

		public XStyle DescriptionStyle
		{
			get
			{
				// A fresh XStyle is built on every read, unlike the initialised styles below,
				// which are created once per item and returned each time.
				return new XStyle()
				{
					Text = AppRes.ColorGuide.Gray5,
					Text_Pressed = AppRes.ColorGuide.Gray5,
					Text_Disabled = AppRes.ColorGuide.Gray5,
					Font = FontType.System_Regular,
					Size = 14,
					LineHeight = 25,
					LetterSpacing = .2f
				};
			}
		}

		public XStyle HeaderStyle { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Font = FontType.System_Light,
			Size = 27,
			LineHeight = 21,
			LetterSpacing = 0.2f
		};

		/// <summary>
		/// Matches DescriptionStyle except for a line height of 19 instead of 25.
		/// </summary>
		public XStyle DescriptionListStyle { get; } = new XStyle()
		{
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
			Font = FontType.System_Regular,
			Size = 14,
			LineHeight = 19,
			LetterSpacing = .2f
		};


		public XStyle TextButtonStyle
		{
			get;
		} = new XStyle()
		{
			Text = AppRes.ColorGuide.Green,
			Text_Pressed = AppRes.ColorGuide.GreenDark,
			Text_Disabled = AppRes.ColorGuide.Gray5,
			Font = FontType.System_Regular,
			Size = 12
		};
		public XStyle ButtonStyle
		{
			get;
		} = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle)
		{
			Background_Disabled = AppRes.ColorGuide.Green
		};
    }
}
