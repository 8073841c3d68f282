/*
 * Builds a self-contained fixture for the program tests. The constructor fills the Program graph
 * through Week and writes it and its status to a new SQLite file. It then wires ProgramsManager to
 * that database, a FakeServer-backed API service and fake membership. The same objects are
 * registered as MvvmCross singletons so view models that resolve through Mvx get them. Tests reach
 * state through WeekNo, StatusManager and Shown, and steer the confirmation dialog through
 * ConfirmAnswer; Dispose removes the database file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.ProgramService.Dto;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace Core.Programs.Tests
{
    /// <summary>
    /// A started three-week program stored in a fresh SQLite file, the app's ProgramsManager over it
    /// and the services the screens resolve. Week 1 holds two web links, week 2 a web link and a
    /// behaviour goal, week 3 one web link. The program server answers every call.
    /// </summary>
    public class ProgramWorld : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps every test on its own database file, and Dispose
        /// deletes that file.
        /// </summary>
        public readonly string DbPath = Path.Combine(Path.GetTempPath(), $"programs-{Guid.NewGuid():N}.db");
        public readonly Program Program = new Program { Name = "Walk", ProgressionType = ProgramProgressions.SessionGroupComplete, FeatureToggle = new UIFeatureToggle() };
        public readonly UserProgramStatus Status;
        public readonly ProgramDbService Db;
        public readonly ProgramsManager Manager;
        public readonly MvxMessengerHub Messenger = new MvxMessengerHub();
        public readonly IAlbevanNavigationService Navigation;
        public readonly FakeServer Server = new FakeServer();
        /// <summary>
        /// The fake confirmation dialog reads this each time it is shown, not when it is built, so
        /// a test can change the answer between two saves.
        /// </summary>
        public bool ConfirmAnswer;

        public ProgramWorld()
        {
            Program.SessionGroups.Add(Week(1, "Start Strong", ContentType.WebUrl, ContentType.WebUrl));
            Program.SessionGroups.Add(Week(2, "Keep Going", ContentType.WebUrl, ContentType.SetSessionGroupGoal));
            Program.SessionGroups.Add(Week(3, "Finish", ContentType.WebUrl));
            Status = new UserProgramStatus { ProgramId = Program.ProgramId, CurrentStatus = UserProgramStatus.UserProgramStates.Started };

            Db = new ProgramDbService(new DbWorker(DbPath));
            // Wait blocks until the program is written, so the status save and the manager below
            // start from a filled database.
            Db.FullUpdateDbProgramAsync(Program, CancellationToken.None).Wait();
            Db.SaveProgramStatus(Status);

            // Each fake answers only the member its lambda names and returns null for every other
            // call; the member state supplies the SSO id through its property getter.
            var memberState = Fake.Of<IMemberLocalState>((method, args) => method.Name == "get_SsoId" ? "sso-7" : null);
            var membership = Fake.Of<IMembershipService>((method, args) => method.Name == nameof(IMembershipService.GetMemberState) ? memberState : null);
            // Close answers true, and only the Navigate overload with three type arguments (the
            // one awaiting a result) returns a successful interrupter result; other Navigate calls
            // get null.
            Navigation = Fake.Of<IAlbevanNavigationService>((method, args) =>
                method.Name == "Close" ? Task.FromResult(true)
                : method.Name == "Navigate" && method.GetGenericArguments().Length == 3 ? Task.FromResult(new BooleanInterrupterResult(true))
                : null);
            // The API service reaches FakeServer through WebWorker, so requests the manager sends
            // are recorded in Server.Requests.
            Manager = new ProgramsManager(membership, new ProgramApiService(new WebWorker(Server)), Db, Fake.Of<IWorkoutService>(), Messenger);

            // Registration makes these same instances available to view models that look them up
            // through Mvx.
            Mvx.RegisterSingleton<IMvxMessenger>(Messenger);
            Mvx.RegisterSingleton(Navigation);
            Mvx.RegisterSingleton(membership);
            Mvx.RegisterSingleton<IProgramsManager>(Manager);
            Mvx.RegisterSingleton(Fake.Of<IAlertDialogService>((method, args) =>
                method.Name == nameof(IAlertDialogService.ShowConfirmationDialog) ? Task.FromResult(ConfirmAnswer) : null));
        }

        /// <summary>
        /// Single throws unless exactly one week has that order; weeks 1 to 3 exist.
        /// </summary>
        public SessionGroup WeekNo(int order) => Program.SessionGroups.Single(g => g.OrderBy == order);

        /// <summary>
        /// Evaluated on every read, asking the current user-programs manager for the status data of
        /// this world's program and status.
        /// </summary>
        public IProgramStatusDataManager StatusManager =>
            Manager.CurrentUserProgramsManager.GetProgramStatusDataManager(Status.UserProgramStatusId, Program.ProgramId);

        /// <summary>The screens the app navigated to, with their parameters, in order.</summary>
        public List<(Type Screen, object Parameter)> Shown =>
            ((Fake)(object)Navigation).Calls.Where(c => c.Method.Name == "Navigate")
                .Select(c => (c.Method.GetGenericArguments()[0], c.Args[0])).ToList();

        /// <summary>
        /// Each week gets one session, Day 1, whose contents follow the given types in order, plus
        /// one goal set. Child ids come from parents already created, so each parent must be built
        /// before its children.
        /// </summary>
        SessionGroup Week(int order, string theme, params ContentType[] types)
        {
            var week = new SessionGroup { ProgramId = Program.ProgramId, OrderBy = order, Name = $"Week {order}", Theme = theme, CompletionMessage = $"{theme} done" };
            var day = new Session { SessionGroupId = week.SessionGroupId, Name = "Day 1", OrderBy = 1 };
            week.Sessions.Add(day);
            foreach (var type in types)
            {
                // OrderBy takes the count before the add, giving 0, 1 and so on; names join the
                // type and week order, such as "WebUrl 1".
                day.SessionContent.Add(new SessionContent { SessionId = day.SessionId, ContentType = type, ContentName = $"{type} {order}", ContentUri = "https://example.org", OrderBy = day.SessionContent.Count });
            }
            week.SessionGroupGoalSets.Add(new SessionGroupGoalSet { SessionGroupId = week.SessionGroupId, GoalText = "Walk daily" });
            return week;
        }

        public void Dispose()
        {
            // Deletes the SQLite file created in the constructor.
            File.Delete(DbPath);
        }
    }
}
