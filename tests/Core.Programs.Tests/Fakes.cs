using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Interfaces;
using Xunit;

// Mvx IoC and the programs caches are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Programs.Tests
{
    /// <summary>
    /// An interface answered by Answer where it gives a value, else with an empty value: defaults,
    /// a successful ResponseWrapper, a completed task, or another Fake for an interface. Calls are kept.
    /// </summary>
    public class Fake : DispatchProxy
    {
        public readonly List<(MethodInfo Method, object[] Args)> Calls = new List<(MethodInfo, object[])>();
        public Func<MethodInfo, object[], object> Answer;

        public static T Of<T>(Func<MethodInfo, object[], object> answer = null) where T : class
        {
            var proxy = Create<T, Fake>();
            ((Fake)(object)proxy).Answer = answer;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            lock (Calls)
            {
                Calls.Add((method, args));
            }
            return Answer?.Invoke(method, args) ?? Empty(method.ReturnType);
        }

        static object Empty(Type type)
        {
            if (type == typeof(void) || type == typeof(string))
                return null;
            if (type == typeof(Task))
                return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type.GetGenericArguments()[0])
                    .Invoke(null, new[] { Empty(type.GetGenericArguments()[0]) });
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ResponseWrapper<>))
                return Activator.CreateInstance(type, NetworkStatus.Success);
            if (type.IsInterface)
                return typeof(Fake).GetMethod(nameof(Of)).MakeGenericMethod(type).Invoke(null, new object[] { null });
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>
    /// The program server the app's WebWorker talks to: a request whose "METHOD path" contains a
    /// route's key gets that route's JSON, any other gets "{}". Every request is kept. Answers take
    /// a moment, as a network does, so the app's background sync reads the database after the
    /// screen's own writes.
    /// </summary>
    public class FakeServer : HttpMessageHandler, IHttpClientProvider
    {
        public readonly Dictionary<string, Func<string>> Routes = new Dictionary<string, Func<string>>();
        public readonly List<string> Requests = new List<string>();

        public HttpClient GetClient() => new HttpClient(this, false);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            await Task.Delay(20);
            var call = $"{request.Method} {request.RequestUri.AbsolutePath}";
            lock (Requests)
            {
                Requests.Add(call);
            }
            var json = "{}";
            foreach (var route in Routes)
            {
                if (call.Contains(route.Key))
                    json = route.Value();
            }
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        }
    }
}
