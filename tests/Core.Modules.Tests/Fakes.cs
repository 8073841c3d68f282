/*
 * Test doubles for the modules tests: a fake HTTP server that routes by method and path fragment,
 * a membership service with one fixed member, and a DispatchProxy stub that answers interface
 * calls by method name. Every fake records what it receives so tests can assert on requests and
 * calls. Parallel runs are switched off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using Xunit;

// Mvx IoC, QASettings and the web worker's client provider are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Modules.Tests
{
    /// <summary>
    /// The server the app's WebWorker talks to: each request is answered by the route whose
    /// "METHOD path" key names the method and a part of the path, and every request is kept.
    /// </summary>
    class FakeServer : HttpMessageHandler, IHttpClientProvider
    {
        /// <summary>
        /// A key is "METHOD fragment", for example "GET /goals"; it must contain a space, or
        /// parts[1] in SendAsync throws.
        /// </summary>
        public readonly Dictionary<string, Func<HttpRequestMessage, string>> Routes = new Dictionary<string, Func<HttpRequestMessage, string>>();
        /// <summary>
        /// Each request is kept with its body, read as a string before routing, or null when the
        /// request has no content.
        /// </summary>
        public readonly List<(HttpRequestMessage Request, string Body)> Requests = new List<(HttpRequestMessage, string)>();

        public HttpClient GetClient() => new HttpClient(this, false);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            Requests.Add((request, body));
            foreach (var route in Routes)
            {
                // Splitting with a count of 2 keeps any further spaces inside the path fragment.
                var parts = route.Key.Split(' ', 2);
                // The method must match exactly and the fragment may be anywhere in the path; the
                // query string is not part of AbsolutePath. The first route found in enumeration
                // order answers.
                if (request.Method.Method == parts[0] && request.RequestUri.AbsolutePath.Contains(parts[1]))
                {
                    return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(route.Value(request), Encoding.UTF8, "application/json") };
                }
            }
            // An unmatched request gets 404 with an empty JSON object, so the app sees a failure
            // rather than an exception.
            return new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("{}") };
        }
    }

    /// <summary>
    /// The signed-in member as the membership service gives it.
    /// </summary>
    class FakeMembership : IMembershipService
    {
        /// <summary>
        /// Party 7, whose local state carries the SSO id used in requests.
        /// </summary>
        public readonly DBMember Member = new DBMember
        {
            PartyId = 7,
            MembershipId = "M-7",
            MemberFirstName = "Alex",
            DbLocalState = new DBMemberLocalState { PartyId = 7, SsoId = "sso-7" }
        };

        public IMember CurrentMember => Member;
        /// <summary>
        /// Only party 7 has a state; any other id gives null.
        /// </summary>
        public IMemberLocalState GetMemberState(int partyId) => partyId == Member.PartyId ? Member.LocalState : null;
        public bool SaveMemberActivityState(MemberActivityState memberActivityState, int partyId)
        {
            // Flags are OR-ed in, so earlier states stay set, and the save always reports success.
            Member.DbLocalState.ActivityStates |= memberActivityState;
            return true;
        }

        /// <summary>
        /// The remaining members throw, so a test that reaches them fails at that call.
        /// </summary>
        public Task<ResponseWrapper<IMember>> RefreshCurrentMemberAsync() => throw new NotImplementedException();
        public IMember GetUser(int partyId) => throw new NotImplementedException();
        public Task<AuthorizationResult> AuthorizeAsync(int partyId) => throw new NotImplementedException();
        public bool SaveAppAwayLastShown(DateTime dateTime, int partyId) => throw new NotImplementedException();
        public Task<ResponseWrapper<ICoachingStatus>> UpdateCurrentMemberCoachingInformationAsync() => throw new NotImplementedException();
        public bool RemoveMemberActivityStateFlag(MemberActivityState memberActivityStateToRemove, int partyId) => throw new NotImplementedException();
        public void SaveMemberEvent(string eventName, int partyId, DateTime? dateTime = null, string content = null) => throw new NotImplementedException();
        public bool SaveProfilePhotoName(string profilePhotoName, int partyId) => throw new NotImplementedException();
    }

    /// <summary>
    /// An interface answered by name: each listed method returns what its function gives for the
    /// call's arguments; every call is kept.
    /// </summary>
    public class Stub<T> : DispatchProxy where T : class
    {
        /// <summary>
        /// Keyed by method name, so overloads share one answer; ToDictionary throws if two answers
        /// share a name.
        /// </summary>
        Dictionary<string, Func<object[], object>> _answers;
        public readonly List<(MethodInfo Method, object[] Args)> Calls = new List<(MethodInfo, object[])>();

        public static T Of(params (string Name, Func<object[], object> Answer)[] answers)
        {
            // The proxy object derives from Stub<T> but is typed as T, hence the cast through
            // object.
            var proxy = Create<T, Stub<T>>();
            ((Stub<T>)(object)proxy)._answers = answers.ToDictionary(a => a.Name, a => a.Answer);
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method, args));
            // The call is recorded before answering; an unlisted method throws with its name.
            return _answers.TryGetValue(method.Name, out var answer) ? answer(args) : throw new NotImplementedException(method.Name);
        }
    }
}
