namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails
{
    using System;
    using System.Windows.Input;
    using CYRINO.Health.Core.Commands;
    using CYRINO.Health.Core.Resources;
    using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
    using MvvmCross.Core.ViewModels;

    /// <summary>
    /// Class SlidingDialogViewModel.
    /// Implements the <see cref="MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged" />
    /// </summary>
    /// <seealso cref="MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged" />
    public class SlidingDialogViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// The is cancel visible
        /// </summary>
        private bool _isCancelVisible;

        /// <summary>
        /// Gets or sets the post action prompt.
        /// </summary>
        /// <value>The post action prompt.</value>
        public string PostActionPrompt { get; set; }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public TaskListItemVotableViewModel Parent { get; }

        /// <summary>
        /// Gets the task completed dialog message style.
        /// </summary>
        /// <value>The task completed dialog message style.</value>
        public XStyle TaskCompletedDialogMessageStyle { get; } = new XStyle
        {
            Font = FontType.System_Bold,
            Size = 14,
            LineHeight = 16,
            LetterSpacing = 0.3f,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White
        };

        /// <summary>
        /// Gets the task completed dialog button style.
        /// </summary>
        /// <value>The task completed dialog button style.</value>
        public XStyle TaskCompletedDialogButtonStyle { get; } = new XStyle
        {
            Background = AppRes.PlatformValue(AppRes.ColorGuide.Green, AppRes.ColorGuide.Transparent),
            Background_Disabled = AppRes.PlatformValue(AppRes.ColorGuide.Gray11, AppRes.ColorGuide.Transparent),
            Background_Pressed = AppRes.PlatformValue(AppRes.ColorGuide.GreenDark, AppRes.ColorGuide.Transparent),
            Background_Focused = AppRes.PlatformValue(AppRes.ColorGuide.GreenDark, AppRes.ColorGuide.Transparent),
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White,
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            BorderColor = AppRes.ColorGuide.White,
            BorderColor_Disabled = AppRes.ColorGuide.White,
            BorderColor_Pressed = AppRes.ColorGuide.White,
            BorderColor_Focused = AppRes.ColorGuide.White,
            BorderRadius = 4,
            BorderWidth = 1
        };

        /// <summary>
        /// Gets the task close text style.
        /// </summary>
        /// <value>The task close text style.</value>
        public XStyle TaskCloseTextStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            BorderRadius = 4,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Focused = AppRes.ColorGuide.GreenDark
        };

        /// <summary>
        /// Gets the task completed dialog close button style.
        /// </summary>
        /// <value>The task completed dialog close button style.</value>
        public XStyle TaskCompletedDialogCloseButtonStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            BorderRadius = 4,
            BorderWidth = 0,
            Text = AppRes.ColorGuide.White,
            Background = AppRes.PlatformValue(AppRes.ColorGuide.Green, AppRes.ColorGuide.Transparent),
            Background_Disabled = AppRes.PlatformValue(AppRes.ColorGuide.Gray11, AppRes.ColorGuide.Transparent),
            Background_Pressed = AppRes.PlatformValue(AppRes.ColorGuide.GreenDark, AppRes.ColorGuide.Transparent),
            Background_Focused = AppRes.PlatformValue(AppRes.ColorGuide.GreenDark, AppRes.ColorGuide.Transparent)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="SlidingDialogViewModel"/> class.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public SlidingDialogViewModel(WeakReference<TaskListItemVotableViewModel> listener)
        {
            // The dialog keeps only a weak link to the list item. If the item has already been
            // collected, TryGetTarget fails and Parent stays null.
            listener.TryGetTarget(out var parent);
            // Parent is fixed here for the dialog's lifetime. When it is null, every command below
            // throws a NullReferenceException on execution.
            Parent = parent;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancel visible.
        /// </summary>
        /// <value><c>true</c> if this instance is cancel visible; otherwise, <c>false</c>.</value>
        public bool IsCancelVisible
        {
            get => _isCancelVisible;
            // SetProperty raises PropertyChanged only when the value actually changes, which lets
            // a bound cancel button show or hide.
            set => SetProperty(ref _isCancelVisible, value);
        }

        /// <summary>
        /// Gets the yes command.
        /// </summary>
        /// <value>The yes command.</value>
        public ICommand YesCommand => new AlbevanCommand(() =>
        {
            // The returned task is not awaited, so the command returns at once and exceptions from
            // PerformYesAsync do not reach the caller.
            Parent.PerformYesAsync();
        });

        /// <summary>
        /// Gets the no command.
        /// </summary>
        /// <value>The no command.</value>
        public ICommand NoCommand => new AlbevanCommand(() =>
        {
            // Each read of the command property builds a new command object, so a binding that
            // reads it twice gets two separate instances.
            Parent.PerformNo();
        });

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public ICommand CancelCommand => new AlbevanCommand(() =>
        {
            // Cancel is forwarded to the parent item, which decides how the dialog closes.
            Parent.PerformCancel();
        });
    }
}
