/*
 * Checks three help features: the help contact actions, the timed check for new messages and
 * member data, and deleting messages in the notification center. All confirmation dialogs go
 * through one recording alert service that dequeues its answers from _answers in call order, so
 * each test queues exactly the answers its dialogs will use. The other services are recorders
 * whose handlers return chosen values by member name. LocalMessageDbService runs on a real SQLite
 * file, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Login.MvxMessages;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Login.ViewModels.NotificationCenter;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.PhoneCall;
using Xunit;

namespace Core.Login.Tests
{
    /// <summary>Login help's call and e-mail, the messages' updates and deletion.</summary>
    public class HelpAndMessagesTests : IDisposable
    {
        private readonly DBMember _member = new DBMember { PartyId = 42, MembershipId = "7" };
        /// <summary>
        /// One answer is dequeued per confirmation dialog; a dialog that finds the queue empty
        /// throws InvalidOperationException.
        /// </summary>
        private readonly Queue<bool> _answers = new Queue<bool>();
        private readonly IAlertDialogService _alerts;

        public HelpAndMessagesTests()
        {
            // Alert methods other than the confirmation return the recorder's defaults.
            _alerts = Recorder.Of<IAlertDialogService>((m, a) => m.Name == nameof(IAlertDialogService.ShowConfirmationDialog) ? Task.FromResult(_answers.Dequeue()) : null);
        }

        public void Dispose() => TestDb.DeleteFiles();

        [Fact]
        public async Task CallIsPlacedOnlyWhenConfirmed_EmailWarningShowsUntilAccepted_EmptySubjectSendsNothing()
        {
            var shown = false;
            // The settings recorder holds one flag. GetBooleanSetting reads it and SaveSetting
            // stores its second argument, so once the warning is accepted and saved it reads as
            // seen.
            var settings = Recorder.Of<ISettingsService>((m, a) => m.Name == nameof(ISettingsService.GetBooleanSetting) ? shown
                : m.Name == nameof(ISettingsService.SaveSetting) ? shown = (bool)a[1] : (object)null);
            var phone = Recorder.Of<IMvxPhoneCallTask>();
            var email = Recorder.Of<IComposeEmailTask>();
            var contact = new ContactService(settings, email, phone, _alerts);
            // In order: the first call is declined, the second call is accepted, then two answers
            // for the e-mail warning, false and then true.
            foreach (var answer in new[] { false, true, false, true })
                _answers.Enqueue(answer);

            await contact.MakeCallWithDialogAsync("8005550100");
            // The declined call reaches the phone task not at all.
            Assert.Empty(Recorder.Get(phone).Calls);
            await contact.MakeCallWithDialogAsync("8005550100");
            // The one placed call passes the number as both of its arguments.
            Assert.Equal(new object[] { "8005550100", "8005550100" }, Recorder.Get(phone).Calls.Single().Args);

            await contact.SendEmailAsync("support@fitco-health.example", "Login Help");
            await contact.SendEmailAsync("support@fitco-health.example", "Login Help");
            await contact.SendEmailAsync("support@fitco-health.example", "Login Help");
            await contact.SendEmailAsync("support@fitco-health.example", "");
            // Four alerts use the four queued answers: two call confirmations and two e-mail
            // warnings, with no warning once the true answer is saved. Of the four sends only
            // three compose an e-mail, and the third carries the Login Help subject, so the send
            // with the empty subject composes nothing.
            Assert.Equal(4, Recorder.Get(_alerts).Calls.Count);
            Assert.Equal(3, Recorder.Get(email).Calls.Count);
            Assert.Equal("Login Help", Recorder.Get(email).Calls[2].Args[2]);
        }

        [Fact]
        public async Task MessagesAndMemberAreFetchedOnlyWhenTheirTimeHasCome()
        {
            // Both timestamps start at now, so the first Request finds nothing due. Setting them
            // to DateTime.MinValue later makes both due.
            var lastLoaded = DateTime.UtcNow;
            var lastUpdate = DateTime.UtcNow;
            var login = Recorder.Of<ILoginService>((m, a) => m.Name == "get_CurrentMember" ? _member
                : m.Name == nameof(ILoginService.RefreshCurrentMemberAsync) ? Task.FromResult(new ResponseWrapper<IMember>(NetworkStatus.Success, _member)) : (object)null);
            var messages = Recorder.Of<ILocalMessageService>((m, a) => m.Name == nameof(ILocalMessageService.GetLastUpdatedDate) ? lastLoaded : (object)null);
            var settings = Recorder.Of<ISettingsService>((m, a) => m.Name == "get_UserLastUpdate" ? lastUpdate : (object)null);
            // Messages and settings are given to UpdateService through the container, not its
            // constructor; login and the hub are passed in.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton(messages);
            Mvx.RegisterSingleton(settings);
            var hub = new MvxMessengerHub();
            IMember updated = null;
            // The token is kept alive to the end with GC.KeepAlive, because the MvvmCross hub
            // holds subscriptions weakly by default.
            var token = hub.Subscribe<MemberUpdatedMessage>(m => updated = m.Member);
            var service = new UpdateService(login, hub);

            await service.Request();
            Assert.DoesNotContain(nameof(ILocalMessageService.RequestNewMessages), Recorder.Get(messages).Names);
            Assert.DoesNotContain(nameof(ILoginService.RefreshCurrentMemberAsync), Recorder.Get(login).Names);

            lastLoaded = lastUpdate = DateTime.MinValue;
            await service.Request();
            // New messages are requested for party 42, the current member's PartyId; the user
            // update time is saved, and the refreshed member is published on the hub.
            Assert.Equal(42, Recorder.Get(messages).Calls.Single(c => c.Method.Name == nameof(ILocalMessageService.RequestNewMessages)).Args[0]);
            Assert.Contains("set_UserLastUpdate", Recorder.Get(settings).Names);
            Assert.Same(_member, updated);
            GC.KeepAlive(token);
        }

        [Fact]
        public async Task DeletingAsksFirst_CancelKeepsTheMessage_RemoveTakesItFromTheStore()
        {
            var login = Recorder.Of<ILoginService>((m, a) => m.Name == "get_CurrentMember" || m.Name == nameof(ILoginService.GetUser) ? _member : null);
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton(login);
            Mvx.RegisterSingleton(_alerts);
            var db = new LocalMessageDbService(TestDb.Create());
            // Two messages for membership 7 with ids 1 and 2. With i at 0 and 1, AddDays(i - 3)
            // dates them 3 and 2 days ago, and both expire in 30 days.
            db.SaveNewMessages(new[] { "Welcome", "New video" }.Select((title, i) => new DBMessage(7, title, title, DateTime.UtcNow.AddDays(i - 3),
                DateTime.UtcNow.AddDays(30), MessageRedirectType.None, null, "AdHoc", false, false) { MessageId = i + 1 }).ToList());
            var hub = new MvxMessengerHub();
            // -1 marks that no unread count has been published yet.
            var unread = -1;
            var token = hub.Subscribe<LocalNotificationMessage>(m => unread = m.Count);
            var service = new LocalMessageService(db, login, null, hub);
            var center = new NotificationCenterViewModel(login, service);
            await center.Initialize();
            // The first delete confirmation is declined and the second accepted.
            _answers.Enqueue(false);
            _answers.Enqueue(true);

            // The long click turns on edit mode with Messages[1] selected. Since New video is the
            // one that survives the delete, that item is Welcome, so the list shows the newer
            // message first.
            center.LongClickCommand.Execute(center.Messages[1]);
            await ((AlbevanAsyncCommand)center.DeleteCommand).ExecuteAsync();
            Assert.Equal(2, center.Messages.Count);
            // Cancelling keeps both messages and leaves edit mode on.
            Assert.True(center.IsEditMode);

            await ((AlbevanAsyncCommand)center.DeleteCommand).ExecuteAsync();
            Assert.Equal("New video", center.Messages.Single().Title);
            Assert.False(center.IsEditMode);
            Assert.Equal("New video", service.ReadSavedMessages().Single().Title);
            // After the delete one message is left, and the hub publishes an unread count of 1.
            Assert.Equal(1, unread);
            GC.KeepAlive(token);
        }
    }
}
