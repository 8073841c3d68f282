/*
 * Card model for the training home list. It holds the card kind, title, style, workout type,
 * optional image name and the command that runs when the card is opened, plus fixed text and
 * layout styles. The second constructor turns a callback into that command by calling the callback
 * with the card's own kind and workout type.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Interfaces;
using CYRINO.Health.Core.Resources;
using System;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome
{
    public class TrainingHomeItemModel : ISelectCommand
    {
        /// <summary>
        /// LayoutStyle and TextStyle are virtual, so subclasses can supply their own styles in
        /// place of these defaults.
        /// </summary>
        public virtual XStyle LayoutStyle { get; } = AppRes.StyleGuide.SingleLineLayoutItemStyle;
        public XColor BackgroundColor { get; } = AppRes.ColorGuide.Gray12;

        /// <summary>
        /// A new XStyle object is created for every card instance, not shared between cards.
        /// </summary>
        public virtual XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Size = 17,
            Font = FontType.System_Regular
        };

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17
        };

        public TrainingCardsEnum CardType { get; set; }

        public string Title { get; set; }

        public ICommand CardCommand { get; set; }

        public TrainingCardStyle Style { get; set; }

        public WorkoutType WorkoutType { get; set; }

        public string ImageName { get; set; }

        /// <summary>
        /// The main constructor stores every argument as given. imageName defaults to null when the
        /// card has no image.
        /// </summary>
        public TrainingHomeItemModel(TrainingCardsEnum card, string title,
            TrainingCardStyle style, WorkoutType workoutType, ICommand openCommand,
            string imageName = null)
        {
            CardType = card;
            Title = title;
            Style = style;
            WorkoutType = workoutType;
            ImageName = imageName;
            CardCommand = openCommand;
        }

        /// <summary>
        /// The command's closure captures the constructor arguments card and workoutType. Later
        /// changes to CardType or WorkoutType do not change what is passed to the callback. A null
        /// callback fails only when the command runs.
        /// </summary>
        public TrainingHomeItemModel(TrainingCardsEnum card, string title,
                                     TrainingCardStyle style, WorkoutType workoutType, Action<TrainingCardsEnum, WorkoutType> openCommand,
                                     string imageName = null)
            : this(card, title, style, workoutType,
                   new AlbevanCommand(() => { openCommand.Invoke(card, workoutType); }),
                   imageName)
        { }

        /// <summary>
        /// Read from AppRes on every access instead of being stored per card.
        /// </summary>
        public XColor DividerColor
        {
            get { return AppRes.ColorGuide.Gray10; }
        }
    }
}
