/*
 * A bindable tag with a text and a style, raising property-changed each time either is set. Each
 * instance builds four fixed styles that share font, size and text colour. The instructor, focus
 * and category styles differ only in background, and Caption2Style has a transparent background
 * and no border radius. The factory methods create a tag whose style a selector picks from the new
 * instance. Focus and category tags lowercase their text, while instructor tags keep it as given.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class PoolItem : MvxViewModel, ITagViewModel
	{
		private string _text;
		private XStyle _style;

		public string Text
		{
			get => _text;
			set
			{
				_text = value;
				RaisePropertyChanged(() => Text);
			}
		}

		public XStyle Style
		{
			get => _style;
			set
			{
				_style = value;
				RaisePropertyChanged(() => Style);
			}
		}

		public XStyle InstructorPoolItemStyle { get; } = new XStyle
		{
			Background = AppRes.ColorGuide.InstructorTagBg,
			Background_Pressed = AppRes.ColorGuide.InstructorTagBg,
			Background_Disabled = AppRes.ColorGuide.InstructorTagBg,
			BorderRadius = 2,
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
			Font = FontType.System_Regular,
			Size = 12,
			LineHeight = 16,
		};

		public XStyle FocusPoolItemStyle { get; } = new XStyle
		{
			Background = AppRes.ColorGuide.FocusTagBg,
			Background_Pressed = AppRes.ColorGuide.FocusTagBg,
			Background_Disabled = AppRes.ColorGuide.FocusTagBg,
			BorderRadius = 2,
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
			Font = FontType.System_Regular,
			Size = 12,
			LineHeight = 16,
		};

		public XStyle Caption2Style { get; } = new XStyle
		{
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Font = FontType.System_Regular,
			Size = 12,
			LineHeight = 16,
		};

		public XStyle CategoryPoolItemStyle { get; } = new XStyle
		{
			Background = AppRes.ColorGuide.CategoryTagBg,
			Background_Pressed = AppRes.ColorGuide.CategoryTagBg,
			Background_Disabled = AppRes.ColorGuide.CategoryTagBg,
			BorderRadius = 2,
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
			Font = FontType.System_Regular,
			Size = 12,
			LineHeight = 16,
		};

		public PoolItem()
		{
		}

		/// <summary>
		/// Property initializers run before this body, so the selector can read the style
		/// properties of the instance being built. A null selector leaves Style null.
		/// </summary>
		public PoolItem(string name, Func<PoolItem, XStyle> getStyleFunc)
		{
			Text = name;
			Style = getStyleFunc?.Invoke(this);
		}

		public static PoolItem Instructor(string name)
		{
			return new PoolItem(name, x => x.InstructorPoolItemStyle);
		}

		public static PoolItem Focus(string name)
		{
			// ToLower uses the current culture's casing rules.
			return new PoolItem(name.ToLower(), x => x.FocusPoolItemStyle);
		}

		public static PoolItem Category(string name)
		{
			return new PoolItem(name.ToLower(), x => x.CategoryPoolItemStyle);
		}

		public static PoolItem Category(WorkoutType type)
		{
			// Only Cardio, Strength and Video map to a lowercase label, and any other type throws
			// NotSupportedException before a tag is created.
			string value = string.Empty;
			switch (type)
			{
				case WorkoutType.Cardio:
					value = "cardio";
					break;
				case WorkoutType.Strength:
					value = "strength";
					break;
				case WorkoutType.Video:
					value = "video";
					break;

				default:
					throw new NotSupportedException($"{nameof(WorkoutType)}.{type} is not supported");
			}

			return new PoolItem(value, x => x.CategoryPoolItemStyle);
		}
	}
}
