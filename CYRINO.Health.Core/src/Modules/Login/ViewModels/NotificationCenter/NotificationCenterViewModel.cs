namespace CYRINO.Health.Core.Modules.Login.ViewModels.NotificationCenter
{
    using CYRINO.Health.Core.Commands;
    using CYRINO.Health.Core.Extensions;
    using CYRINO.Health.Core.Modules.Login.Services;
    using CYRINO.Health.Core.Resources;
    using CYRINO.Health.Core.Services.Membership;
    using CYRINO.Health.Core.ViewModels;
    using CYRINO.Mobile.Util;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;
    using Logging = CYRINO.Mobile.Logging;

    /// <summary>
    /// Notification center view model.
    /// </summary>
    /// <seealso cref="CYRINO.Health.Core.ViewModels.IBaseViewModel"/>
    public class NotificationCenterViewModel : AlbevanViewModel, IVideoListViewModel, INotificationCenterViewModel
    {
        /// <summary>
        /// The local message service.
        /// </summary>
        private readonly ILocalMessageService _localMessageService;
        /// <summary>
        /// The cancellation source
        /// </summary>
        public CancellationTokenSource CancellationSource { get; set; } = new CancellationTokenSource();
        /// <summary>Gets the default title text.</summary>
        /// <value>The default title text.</value>
        public string DefaultTitleText { get; } = "Messages";
        /// <summary>Gets the select title text.</summary>
        /// <value>The select title text.</value>
        public string SelectTitleText { get; } = "Select messages";
        /// <summary>Gets the no messages text.</summary>
        /// <value>The no messages text.</value>
        public string NoMessagesText { get; } = "You don't have any messages.";
        /// <summary>
        /// The membership service
        /// </summary>
        private readonly IMembershipService _membershipService;
        /// <summary>
        /// The is refreshing
        /// </summary>
        private bool _isRefreshing;
        /// <summary>
        /// The refresh command
        /// </summary>
        private AlbevanAsyncCommand _refreshCommand;
        /// <summary>
        /// The edit command
        /// </summary>
        private AlbevanCommand _editCommand;
        /// <summary>
        /// The delete command
        /// </summary>
        private AlbevanAsyncCommand _deleteCommand;
        /// <summary>
        /// The long click command
        /// </summary>
        private AlbevanCommand<NotificationMessageViewModel> _longClickCommand;
        /// <summary>
        /// The click command
        /// </summary>
        private AlbevanCommand<NotificationMessageViewModel> _clickCommand;
        /// <summary>Gets the no messages style.</summary>
        /// <value>The no messages style.</value>
        public XStyle NoMessagesStyle { get; } = new XStyle
        {
            Font = FontType.System_Bold,
            Size = 14,
            LetterSpacing = .2f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4
        };
        /// <summary>Gets the view background style.</summary>
        /// <value>The view background style.</value>
        public XStyle ViewBackgroundStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Gray4
        };
        /// <summary>Gets the edit button color.</summary>
        /// <value>The edit button color.</value>
        public XColor EditButtonColor { get; } = AppRes.ColorGuide.Green;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationCenterViewModel" /> class.
        /// </summary>
        /// <param name="membershipService">The membership service.</param>
        /// <param name="localMessageService">The local message service.</param>
        public NotificationCenterViewModel(
            IMembershipService membershipService,
            ILocalMessageService localMessageService)
        {
            _localMessageService = localMessageService;
            _membershipService = membershipService;
            AnalyticsTitle = "Account Messages";
            DisplayTitle = DefaultTitleText;
        }

        /// <summary>
        /// Initialize the view model.
        /// </summary>
        /// <returns>Task of initializing the view model.</returns>
        public override System.Threading.Tasks.Task Initialize()
        {
            // Messages must be loaded before anything reads Messages.Count or
            // SelectedMessagesCount, since those throw while the collection is still null.
            ReadMessages();
            return base.Initialize();
        }

        /// <summary>Gets or sets the messages.</summary>
        /// <value>The messages.</value>
        private ObservableCollection<NotificationMessageViewModel> _messages;
        /// <summary>
        /// Replaced as a whole on every reload rather than edited in place, so bindings hear one
        /// property change instead of one change per item.
        /// </summary>
        public ObservableCollection<NotificationMessageViewModel> Messages
        {
            get => this._messages;
            set
            {
                this._messages = value;
                RaisePropertyChanged(() => Messages);
            }
        }

        /// <summary>Gets the edit mode.</summary>
        /// <value>The edit mode.</value>
        private bool _isEditMode;
        public bool IsEditMode
        {
            get => _isEditMode;
            private set => this.SetProperty(ref _isEditMode, value);
        }

        /// <summary>The is no messages</summary>
        public bool IsNoMessages => Messages.Count == 0;

        /// <summary>
        /// Gets or sets a value indicating whether [delete button visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [delete button visible]; otherwise, <c>false</c>.
        /// </value>
        private bool _deleteButtonVisible;
        public bool DeleteButtonVisible
        {
            get => this._deleteButtonVisible;
            set
            {
                this._deleteButtonVisible = value;
                RaisePropertyChanged(() => DeleteButtonVisible);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [edit button visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [edit button visible]; otherwise, <c>false</c>.
        /// </value>
        private bool _editButtonVisible;
        public bool EditButtonVisible
        {
            get => this._editButtonVisible;
            set
            {
                this._editButtonVisible = value;
                RaisePropertyChanged(() => EditButtonVisible);
            }
        }

        /// <summary>
        /// Gets the click command.
        /// </summary>
        /// <value>
        /// The click command.
        /// </value>
        public ICommand ClickCommand
        {
            get
            {
                return this._clickCommand ?? (this._clickCommand = new AlbevanCommand<NotificationMessageViewModel>(message =>
                {
                    // In edit mode a tap only toggles selection, and IsChecked calls back into
                    // OnCheckedChanged to refresh the title and delete button.
                    if (IsEditMode)
                    {
                        message.IsChecked = !message.IsChecked;
                    }
                    else
                    {
                        _localMessageService.MarkMessageAsViewed(message.MessageId);
                        // Redirect runs without being awaited so the tap returns at once; the
                        // blocking loader and CancelRedirect handle the wait.
                        TaskHelper.RunNotAwaited(message.Redirect());
                        Logger.Debug(string.Format("Single click. MessageId {0}", message.MessageId), Logging.LogLevel.Info);
                    }
                }));
            }
        }

        /// <summary>
        /// Called when [checked changed].
        /// </summary>
        public void OnCheckedChanged()
        {
            UpdateTitle();
            UpdateDeleteButtonVisibility();
        }

        /// <summary>
        /// Gets the long click command.
        /// </summary>
        /// <value>
        /// The long click command.
        /// </value>
        public ICommand LongClickCommand
        {
            get
            {
                return this._longClickCommand ?? (this._longClickCommand =
                           new AlbevanCommand<NotificationMessageViewModel>(
                               (model) =>
                               {
                                   // Edit mode is switched on first, because SetEditMode(true)
                                   // shows the checkboxes and would not clear this item's check
                                   // afterwards.
                                   SetEditMode(true);
                                   model.IsChecked = true;
                               }));
            }
        }

        /// <summary>
        /// Gets the delete command.
        /// </summary>
        /// <value>
        /// The delete command.
        /// </value>
        public ICommand DeleteCommand
        {
            get
            {
                return this._deleteCommand ?? (this._deleteCommand = new AlbevanAsyncCommand(
                           async () =>
                           {
                               // The count is read before removal, so the text shows how many are
                               // about to go, for example "3 message will be deleted".
                               if (await AlertDialogService.ShowConfirmationDialog("Delete message",
                                       $"{SelectedMessagesCount} message will be deleted", AppRes.Strings.Remove,
                                       AppRes.Strings.Cancel))
                               {
                                   // The selection is copied to a list first, because removing
                                   // items while enumerating the live collection would throw.
                                   var removed = Messages.Where(m => m.IsChecked).ToList();
                                   removed.ForEach(message =>
                                   {
                                       Messages.Remove(message);
                                       _localMessageService.DeleteMessage(message.MessageId);
                                   });
                                   // Leaving edit mode clears the remaining checks, resets the
                                   // title and raises IsNoMessages, which may now be true after
                                   // the last message is gone.
                                   SetEditMode(false);
                               }
                           }));
            }
        }

        /// <summary>
        /// Gets the edit command.
        /// </summary>
        /// <value>
        /// The edit command.
        /// </value>
        public ICommand EditCommand
        {
            get
            {
                return this._editCommand ?? (this._editCommand = new AlbevanCommand(() =>
                {
                    SetEditMode(true);
                }));
            }
        }

        /// <summary>
        /// Gets the reload command.
        /// </summary>
        /// <value>
        /// The reload command.
        /// </value>
        public ICommand ReloadCommand
        {
            get
            {
                return this._refreshCommand ?? (this._refreshCommand = new AlbevanAsyncCommand(async () =>
                {
                    // IsRefreshing is reset even if LoadNewMessagesFromServer throws.
                    IsRefreshing = true;
                    try
                    {
                        await LoadNewMessagesFromServer();
                    }
                    finally
                    {
                        IsRefreshing = false;
                    }
                }));
            }
        }

        /// <summary>
        /// Gets the cancel redirect.
        /// </summary>
        /// <value>
        /// The cancel redirect.
        /// </value>
        public ICommand CancelRedirect
        {
            get
            {
                // A new command is built on every get, unlike the other commands, so each binding
                // gets its own instance.
                return new AlbevanCommand(() =>
                {
                    try
                    {
                        // Cancel throws ObjectDisposedException once Redirect has disposed the
                        // source, which is the "already completed" case logged below.
                        CancellationSource?.Cancel();
                    }
                    catch (System.Exception)
                    {
                        Logger.Debug(
                            $"{GetType().Name}: operation has been already completed. No need for cancel", Logging.LogLevel.Info);
                    }
                    // The loader is hidden even when cancelling failed, so back never leaves the
                    // screen blocked.
                    ShowBlockingLoader = false;
                });
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is refreshing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is refreshing; otherwise, <c>false</c>.
        /// </value>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => this.SetProperty(ref _isRefreshing, value);
        }

        /// <summary>
        /// Sets the edit mode.
        /// </summary>
        /// <param name="editMode">if set to <c>true</c> [edit mode].</param>
        public void SetEditMode(bool editMode)
        {
            // Every edit mode change passes through here so checkboxes, title and buttons stay
            // consistent with IsEditMode.
            IsEditMode = editMode;
            if (editMode)
            {
                // Entering edit mode keeps existing checks; only leaving it clears them.
                Messages.ForEach(item => item.IsCheckboxVisible = true);
                UpdateTitle();
                UpdateDeleteButtonVisibility();
                EditButtonVisible = false;
            }
            else
            {
                Messages.ForEach(item =>
                {
                    item.IsCheckboxVisible = false;
                    item.IsChecked = false;
                });
                DisplayTitle = DefaultTitleText;
                DeleteButtonVisible = false;
                // Edit is offered only when there is something to select.
                EditButtonVisible = !IsNoMessages;
            }
            RaisePropertyChanged(() => IsNoMessages);
        }

        /// <summary>
        /// Updates the delete button visibility.
        /// </summary>
        private void UpdateDeleteButtonVisibility()
        {
            DeleteButtonVisible = SelectedMessagesCount > 0;
        }

        /// <summary>
        /// Updates the title.
        /// </summary>
        private void UpdateTitle()
        {
            // With nothing selected the title reads "Select messages"; otherwise it is just the
            // count, for example "2".
            DisplayTitle = SelectedMessagesCount == 0 ? SelectTitleText :
                SelectedMessagesCount.ToString();
        }

        /// <summary>
        /// Reads the messages.
        /// </summary>
        private void ReadMessages()
        {
            var savedMessages = _localMessageService.ReadSavedMessages();
            if (savedMessages != null)
            {
                // Sorted by ticks, newest first, so it does not depend on how the store orders the
                // rows.
                var sortedMessages = savedMessages.OrderByDescending(m => m.Date.Ticks).Select(
                    dbMessage => new NotificationMessageViewModel(this, dbMessage));
                // When the store returns null the previous list is kept, and on the first load
                // Messages starts empty.
                Messages = new ObservableCollection<NotificationMessageViewModel>(sortedMessages);
            }
            else if (Messages == null)
            {
                Messages = new ObservableCollection<NotificationMessageViewModel>();
            }
            // Runs after every read so the fresh items start without checkboxes and the edit
            // button matches the new count.
            SetEditMode(false);
        }

        /// <summary>
        /// Loads new messages from server.
        /// </summary>
        private async System.Threading.Tasks.Task LoadNewMessagesFromServer()
        {
            // With no signed-in member, only the local copy is reread.
            if (_membershipService.CurrentMember != null)
            {
                await _localMessageService.RequestNewMessages(_membershipService.CurrentMember.PartyId);
            }
            ReadMessages();
        }

        /// <summary>
        /// Gets the selected messages count.
        /// </summary>
        /// <value>
        /// The selected messages count.
        /// </value>
        protected int SelectedMessagesCount => Messages.Count(m => m.IsChecked);

        public void GoBack()
        {
            NavigationService.Close(this);
        }
        
        /// <summary>
        /// Called when [back pressed].
        /// </summary>
        /// <returns>True if back pressed was handled, false otherwise.</returns>
        public override async System.Threading.Tasks.Task<bool> OnBackPressed()
        {
            // A blocking loader means a redirect is running, so back cancels it instead of leaving
            // the screen.
            if (ShowBlockingLoader)
            {
                CancelRedirect.Execute(null);
                return true;
            }
            else if (IsEditMode)
            {
                // In edit mode back only leaves selection mode and stays on the screen.
                SetEditMode(false);
                return true;
            }
            else
            {
                return await NavigationService.Close(this);
            }
        }

        public XColor BackgroundColor => AppRes.ColorGuide.Gray12;
    }
}
