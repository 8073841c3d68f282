/*
 * View model for one session group row, built from a session group model and, optionally, its
 * progress status. It keeps the group id, a lowercased name and the theme, starts enabled, and
 * exposes styles for the name, the theme, the status badge and the background. BackgroundStyle
 * picks the completed or the not-completed background based on IsCompleted. Every style property
 * builds a new XStyle on each read.
 */
using System;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items
{
    public class SessionItemViewModel : MvxNotifyPropertyChanged, ISessionItem
    {
        private bool _enabled;

        public SessionItemViewModel(ISessionGroupModel sessionGroupModel)
        {
            SessionGroupId = sessionGroupModel.SessionGroupId;
            // A null name becomes an empty string, so IsNameVisible is false; any other name is
            // lowercased, for example Week 1 becomes week 1.
            Name = sessionGroupModel.Name?.ToLower() ?? string.Empty;
            Theme = sessionGroupModel.Theme;
            // Rows start enabled. Enabled is the only property here that raises a change
            // notification when set.
            Enabled = true;
        }

        public SessionItemViewModel(ISessionGroupModel sessionGroupModel, ProgressStatus progress) : this(sessionGroupModel)
        {
            // Both flags come from one state value, so at most one of them is true; the
            // one-argument constructor leaves both false.
            IsCompleted = progress.State == ProgressStatus.ProgressState.Completed;
            IsInProgress = progress.State == ProgressStatus.ProgressState.InProgress;
        }

        public Guid SessionGroupId { get; set; }

        public string Name { get; set; }
        public string Theme { get; set; }

        public bool IsNameVisible => !string.IsNullOrEmpty(Name);

        /// <summary>
        /// Plain auto-property without change notification; it also decides which style
        /// BackgroundStyle returns.
        /// </summary>
        public bool IsCompleted { get; set; }

        public bool IsInProgress { get; set; }

        public string InProgress => "in progress";

        public bool Enabled
        {
            get => _enabled;
            set => SetProperty(ref _enabled, value);
        }

        public XStyle NotCompletedBackgroundStyle => new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.White,
        };

        /// <summary>
        /// Same as the not-completed style except for the normal background, which uses the
        /// CompleteBg color.
        /// </summary>
        public XStyle CompleteBackgroundStyle => new XStyle
        {
            Background = AppRes.ColorGuide.CompleteBg,
            Background_Pressed = AppRes.ColorGuide.Gray10,
            Background_Disabled = AppRes.ColorGuide.White,
        };

        public XStyle BackgroundStyle => IsCompleted ? CompleteBackgroundStyle : NotCompletedBackgroundStyle;

        /// <summary>
        /// Text turns Gray10 when the row is disabled; the backgrounds stay transparent so the row
        /// background shows through.
        /// </summary>
        public XStyle NameStyle => new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Gray10,
            Size = 12,
            LineHeight = 12,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
        };

        public XStyle ThemeStyle => new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray10,
            Size = 21,
            LineHeight = 21,
            LetterSpacing = 0.3f,
            Font = FontType.RobotoSlab_Light,
        };

        public XStyle StatusStyle => new XStyle
        {
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.Green,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Size = 12,
            LineHeight = 12,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
            BorderRadius = 2,
        };

        /// <summary>
        /// A smaller variant of the status badge style, without pressed colors, line height or
        /// letter spacing.
        /// </summary>
        public XStyle InProgressStyle => new XStyle
        {
            Background = AppRes.ColorGuide.Green,
            Text = AppRes.ColorGuide.White,
            Size = 12,
            Font = FontType.System_Regular,
            BorderRadius = 2,
        };

        public XColor DividerColor => AppRes.ColorGuide.Gray10;

        public XColor BackgroundColor => AppRes.ColorGuide.White;
    }
}
