/*
 * Checks how TaskHelper.WithTimeout ends a wait (by timeout, token cancellation or the task's
 * result) and that TaskHelper.RunUnique shares one run among callers with the same name and
 * parameter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Mobile.Util;
using Xunit;

namespace Mobile.Tests
{
    public class TaskHelperTests
    {
        [Fact]
        public async Task WithTimeout_ThrowsTimeoutWhenSlowerAndCanceledWhenTheTokenEndsTheWait()
        {
            // A task that never completes, so only the timeout or the token can end the wait.
            var never = new TaskCompletionSource<int>().Task;
            await Assert.ThrowsAsync<TimeoutException>(() => TaskHelper.WithTimeout(never, 50));

            // The token cancels after 50 ms, long before the 60000 ms timeout, and ThrowsAsync
            // requires exactly TaskCanceledException.
            using (var cts = new CancellationTokenSource(50))
                await Assert.ThrowsAsync<TaskCanceledException>(() => TaskHelper.WithTimeout(never, 60000, cts.Token));

            // A task that has already completed returns its value, 5, without waiting.
            Assert.Equal(5, await TaskHelper.WithTimeout(Task.FromResult(5), 60000));
        }

        [Fact]
        public async Task RunUnique_GivesCallersWithSameNameTypeAndParameterOneRun()
        {
            int runs = 0;
            var gate = new TaskCompletionSource<int>();
            // Counts each real run and then waits on gate, so every run is still pending while the
            // later calls are made.
            Func<Task<int>> load = async () => { Interlocked.Increment(ref runs); return await gate.Task; };

            // Calls one and two share name "load" and parameter 7; the third uses 8.
            var first = TaskHelper.RunUnique("load", load, 7);
            var second = TaskHelper.RunUnique("load", load, 7);
            var other = TaskHelper.RunUnique("load", load, 8);
            // The gate opens only after all three calls, so the second call finds the first run
            // still going.
            gate.SetResult(42);

            Assert.Equal(new[] { 42, 42, 42 }, await Task.WhenAll(first, second, other));
            // Two runs: one shared by parameter 7 and one for 8, and all three callers get 42.
            Assert.Equal(2, runs);
        }
    }
}
