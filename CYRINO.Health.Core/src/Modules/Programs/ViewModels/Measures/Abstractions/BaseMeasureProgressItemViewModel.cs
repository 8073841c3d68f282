/*
 * Base for progress items that each show one measurement. The constructor copies the measurement's
 * name and instructions location, plus the program and user program status ids. Derived items
 * supply the click action, and a shared style gives a white row that turns gray when pressed.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using Mvx = MvvmCross.Platform.Mvx;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions
{
    public abstract class BaseMeasureProgressItemViewModel
        : Program.Overview.Tabs.Progress.Items.BaseProgressItemViewModel
    {
        public abstract ICommand ClickCommand { get; }

        public XStyle Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,

            Size = 17,
            LineHeight = 17,
            Font = FontType.System_Regular
        };

        protected BaseMeasureProgressItemViewModel(IMeasurementModel measurements,
            IUserProgramStatusInfoModel statusInfo)
        {
            Name = measurements.Name;
            MeasureInfoWebUrl = measurements.MeasurementInstructionsLocation;

            ProgramId = statusInfo.ProgramId;
            UserProgramStatusId = statusInfo.UserProgramStatusId;
        }

        public Guid ProgramId { get; set; }

        public Guid UserProgramStatusId { get; set; }

        public string Name { get; set; }

        public string MeasureInfoWebUrl { get; set; }

        /// <summary>
        /// Not set by this base, so it stays false until a derived item or caller turns editing on.
        /// </summary>
        public bool IsEditMeasureEnabled { get; set; }
    }
}
