/*
 * Builds the Info tab of a program overview from the overview model's status details. The
 * constructor stores the status details and the completion command, then calls FillData. FillData
 * copies the program name, a subheader with duration and status, the tag list and the description
 * into notifying properties. It reads StatusInfo.Program directly, so StatusDetails and its
 * Program must be non-null when the tab is created. ButtonVisible and ProgramInfo are computed
 * from the same status object on each read, while the text styles and the End button text are
 * fixed values created once per instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails;
using CYRINO.Health.Core.Resources;
using CYRINO.ProgramService.Dto;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.ProgramDetails
{
    public class ProgramDetailsTabViewModel : BaseOverviewTabViewModel
    {
        private List<TagViewModel> _tags;
        private string _description;
        private string _subheaderDuration;
        private string _title;

        public ProgramDetailsTabViewModel(IOverviewModel overviewModel, ICommand completeProgram)
        {
            StatusInfo = overviewModel.StatusDetails;
            CompleteProgram = completeProgram;
            DisplayTitle = "Info";

            // Runs last so that StatusInfo is already assigned; the properties it sets raise
            // change notifications through SetProperty.
            FillData();
        }

        public IUserProgramStatusDetailsModel StatusInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Shortcut to the program inside the status details; it yields null when StatusInfo is
        /// null.
        /// </summary>
        public IProgramInfoModel ProgramInfo => StatusInfo?.Program;

        public ICommand CompleteProgram
        {
            get;
            private set;
        }

        private void FillData()
        {
            Title = StatusInfo.Program.Name;
            // Only the duration part is lowercased; the status display text keeps its casing. With
            // a value of 8 and an interval that renders as Weeks, the result starts with "8 weeks
            // - ", followed by the display text of the current status.
            SubheaderDuration =
                $"{$"{ProgramInfo.DurationValue} {ProgramInfo.DurationInterval}".ToLower()} - {EnumHelper.Display(StatusInfo.CurrentStatus)}";
            
            // Each tag becomes a TagViewModel holding only its text. A new list replaces the old
            // one, so bindings see a single change for the whole collection.
            Tags = ProgramInfo.Tags.Select(t => new TagViewModel(t.Text)).ToList();
            Description = ProgramInfo.Description;
        }

        public string ButtonText { get; } = AppRes.Strings.End;
        /// <summary>
        /// Evaluated on every read: the End button shows only when the program has at least one
        /// session content of type CompleteProgram.
        /// </summary>
        public bool ButtonVisible => StatusInfo.Program.FindProgramSessionContent(ContentType.CompleteProgram).Any();

        public XColor ScreenBackgroundColor { get; } = AppRes.ColorGuide.White;

        public XStyle TitleTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LineHeight = 26,
            LetterSpacing = 0.3f,
        };

        public XStyle DurationTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
            LetterSpacing = 0.2f,
        };

        public XStyle CostTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
            LetterSpacing = 0.2f,
        };

        public XStyle TagTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 12,
            LetterSpacing = 0.2f,
        };

        public XStyle DescriptionTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LineHeight = 21,
            LetterSpacing = 0.2f,
        };

        /// <summary>
        /// Starts from the shared primary button style and overrides only the background colors for
        /// the normal, disabled, pressed and focused states.
        /// </summary>
        public XStyle ButtonEndStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle)
        {
            Background = AppRes.ColorGuide.BrandDanger,
            Background_Disabled = AppRes.ColorGuide.Gray11,
            Background_Pressed = AppRes.ColorGuide.DarkRed,
            Background_Focused = AppRes.ColorGuide.DarkRed,
        };

        public string SubheaderDuration
        {
            get => _subheaderDuration;
            set => SetProperty(ref _subheaderDuration, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public List<TagViewModel> Tags
        {
            get => _tags;
            set => SetProperty(ref _tags, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }
    }
}
