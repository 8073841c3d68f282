/*
 * Shared helpers for the login tests. Recorder, a DispatchProxy, logs every interface call and
 * answers through an optional handler or with defaults. FakeLoginApi answers login and profile
 * requests from public fields, and TestDb creates SQLite files in the temp folder and deletes
 * them. Parallel test runs are turned off for the assembly because tests share process-wide state:
 * the static IoC container, QASettings and the TestDb file list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Login.Tests
{
    /// <summary>Records the calls made on an interface and answers with defaults or a handler's value.</summary>
    public class Recorder : DispatchProxy
    {
        /// <summary>
        /// Every call in order, with its arguments; tests read it after the code under test has
        /// run.
        /// </summary>
        public List<(MethodInfo Method, object[] Args)> Calls { get; } = new List<(MethodInfo, object[])>();
        /// <summary>
        /// Receives the method and arguments; a null return falls through to the defaults in
        /// Invoke.
        /// </summary>
        public Func<MethodInfo, object[], object> Handler { get; set; }

        public static T Of<T>(Func<MethodInfo, object[], object> handler = null)
        {
            // DispatchProxy.Create returns an object that is both T and Recorder, which is why
            // this cast, and the one in Get, succeed.
            T proxy = Create<T, Recorder>();
            ((Recorder)(object)proxy).Handler = handler;
            return proxy;
        }

        /// <summary>
        /// Throws InvalidCastException for any object that Of did not create.
        /// </summary>
        public static Recorder Get(object proxy) => (Recorder)proxy;

        /// <summary>
        /// Generic methods get their type arguments added to the name, as in
        /// Navigate&lt;LoginViewModel,Parameters&gt;, so assertions can tell overloads apart.
        /// </summary>
        public IEnumerable<string> Names => Calls.Select(c => c.Method.Name + (c.Method.IsGenericMethod ? "<" + string.Join(",", c.Method.GetGenericArguments().Select(a => a.Name)) + ">" : ""));

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method, args));
            object result = Handler?.Invoke(method, args);
            Type type = method.ReturnType;
            // Any non-null handler value is returned as it is; void methods return null, and a
            // null answer falls through to the defaults below.
            if (result != null || type == typeof(void))
                return result;
            if (type == typeof(Task))
                return Task.CompletedTask;
            // For Task<T>, builds Task.FromResult<T> by reflection with default(T), a zero
            // instance for value types and null otherwise, so awaiting an unhandled async method
            // completes at once.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type.GetGenericArguments()[0])
                    .Invoke(null, new[] { type.GetGenericArguments()[0].IsValueType ? Activator.CreateInstance(type.GetGenericArguments()[0]) : null });
            // Other value types get their zero value, such as false for bool, so that unboxing the
            // result works.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>The member server: answers the login with a status and the profile with the given packages.</summary>
    public class FakeLoginApi : ILoginApiService
    {
        /// <summary>
        /// Tests set these fields before logging in; with the default LoginStatus of 0, the logins
        /// in these tests succeed, and 401 refuses them.
        /// </summary>
        public NetworkStatus NetStatus = NetworkStatus.Success;
        public int LoginStatus;
        public string Message = "msg";
        public List<Package> Packages = new List<Package>();
        public int LoginCalls;

        public Task<ResponseWrapper<LoginResponse>> LoginAsync(string username, string password, CancellationToken token)
        {
            // Counts calls so a test can assert that the server was not reached.
            LoginCalls++;
            return Task.FromResult(new ResponseWrapper<LoginResponse>(NetStatus,
                new LoginResponse { status = LoginStatus, message = Message, ssoid = "sso", partyid = 42 }));
        }

        /// <summary>
        /// The coaching status always answers NotReachable.
        /// </summary>
        public Task<ResponseWrapper<CoachingStatus>> GetCoachingStatusInfo(string ssoid, CancellationToken token)
            => Task.FromResult(new ResponseWrapper<CoachingStatus>(NetworkStatus.NotReachable));

        /// <summary>
        /// The profile always has party 42 and member id 7, and carries the Packages list as it
        /// stands when the profile is requested.
        /// </summary>
        public Task<ResponseWrapper<Member>> GetMemberProfile(string ssoid, string profileToken, CancellationToken token)
            => Task.FromResult(new ResponseWrapper<Member>(NetworkStatus.Success, new Member
            {
                PartyId = 42,
                MemberDetails = new MemberDetails { FirstName = "Ann", MemberId = 7, ResourceKeys = Packages }
            }));

        /// <summary>
        /// Each package runs from a day ago to 30 days ahead, so it is current while the test runs.
        /// </summary>
        public static Package Pack(PackageCategory category) => new Package
        {
            AcquisitionId = category.ToString(), Category = category,
            FromDate = DateTime.UtcNow.AddDays(-1), ThruDate = DateTime.UtcNow.AddDays(30)
        };
    }

    public static class TestDb
    {
        /// <summary>
        /// Static, so files from every test class go into one list; since parallel runs are off,
        /// DeleteFiles at the end of a test removes that test's files.
        /// </summary>
        private static readonly List<string> Files = new List<string>();

        /// <summary>A database worker on a new SQLite file.</summary>
        public static DbWorker Create()
        {
            // A GUID in the name gives every file its own path.
            var path = Path.Combine(Path.GetTempPath(), "h8-" + Guid.NewGuid() + ".db");
            Files.Add(path);
            return new DbWorker(path);
        }

        /// <summary>Removes the files made since the last call; the test classes that make them call it as each test ends.</summary>
        public static void DeleteFiles()
        {
            Files.ForEach(File.Delete);
            Files.Clear();
        }
    }
}
