/*
 * Holds one selectable workout card for a selection list: a card kind, a title and a command that
 * passes the card kind to a callback supplied by the caller. The subhead style is fixed gray text
 * on a transparent background, regular system font at size 17, and it is the same in normal,
 * pressed and disabled states.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Interfaces;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using System;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Select
{
    public class WorkoutSelectItemModel : ISelectCommand
    {
        public WorkoutCard CardType { get; set; }

        public string Title { get; set; }

        public ICommand CardCommand { get; set; }

        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.System_Regular,
            Size = 17,
        };

        /// <summary>
        /// Leaves CardCommand null, so the command must be assigned before it is bound or run.
        /// </summary>
        public WorkoutSelectItemModel()
        {

        }

        public WorkoutSelectItemModel(WorkoutCard card, string title, Action<WorkoutCard> openCommand)
        {
            CardType = card;
            Title = title;

            CardCommand = new AlbevanCommand(() =>
            {
                // CardType is read when the command runs, not when it is built, so a later
                // assignment to CardType changes the value the callback receives.
                openCommand(CardType);
            });
        }
    }
}
