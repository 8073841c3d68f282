/*
 * Helpers for running tasks: a timeout wrapper, a fire-and-forget runner that reports failures,
 * and a deduplicator that lets concurrent callers with the same name, result type and parameter
 * share one running task. WithTimeout hands an abandoned task to RunNotAwaited so that its later
 * exception is still observed and reported through Analytics and Logger. RunUnique keeps a static
 * dictionary keyed by UniqueTaskIdentifier, guarded by locking on the dictionary itself, and an
 * awaiting caller removes the entry when the task finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Mobile.Logging;

namespace CYRINO.Mobile.Util {
    public static class TaskHelper {

        /// <summary>
        /// Dictionary key built from name, result type and parameter; the parameter is matched with
        /// its own Equals, so a reference type without an override matches only the same instance.
        /// </summary>
        public struct UniqueTaskIdentifier {
            private readonly int _hashCode;
            private readonly string _taskName;
            private readonly Type _taskResultType;
            private readonly object _parameter;
            public string UniqName { get; }

            public UniqueTaskIdentifier(string taskName, Type taskResultType, object parameter) {
                _taskName = taskName;
                _taskResultType = taskResultType;
                _parameter = parameter;
                // XOR of the three hashes; null parts count as 0, so swapping a name and parameter
                // with equal hashes gives the same hash.
                _hashCode = (taskName?.GetHashCode() ?? 0) ^ (taskResultType?.GetHashCode() ?? 0) ^ (parameter?.GetHashCode() ?? 0);
                // Used only as a label in debug messages; two different keys with colliding hashes
                // print the same label.
                UniqName = $"'{taskName}' UTI: {_hashCode}";
            }

            public override bool Equals(object obj) {
                // Equality compares name, result type and parameter, so identifiers that only
                // share a hash count as different tasks.
                return obj is UniqueTaskIdentifier other
                    && _taskName == other._taskName
                    && _taskResultType == other._taskResultType
                    && object.Equals(_parameter, other._parameter);
            }
            public override int GetHashCode() {
                return _hashCode;
            }
        }

        public static async Task<T> WithTimeout<T>(Task<T> task, int millisecondsTimeout,
            CancellationToken token = default(CancellationToken)) {

            if (task == null) {
                throw new ArgumentNullException(nameof(task));
            }

            if (millisecondsTimeout <= 0) {
                throw new ArgumentOutOfRangeException(nameof(millisecondsTimeout));
            }

            // This delay ends at the timeout or, if token is cancelled, as cancelled; token is
            // never passed to the wrapped task, so it does not stop that task.
            Task timeoutTask = Task.Delay(millisecondsTimeout, token);

            if (timeoutTask == await Task.WhenAny(task, timeoutTask).ConfigureAwait(false)) {
                // The wrapped task keeps running; RunNotAwaited observes its eventual failure so
                // that the failure is reported rather than lost.
                RunNotAwaited(task);
                // Cancellation of token surfaces as TaskCanceledException and expiry as
                // TimeoutException; with a 500 ms timeout and a task that takes 2 s,
                // TimeoutException is thrown after about 500 ms.
                if (timeoutTask.IsCanceled) throw new TaskCanceledException();
                else throw new TimeoutException();
            }

            // task has already completed here, so awaiting only returns its result or rethrows its
            // exception.
            return await task;
        }

        /// <summary>
        /// async void, so the caller cannot wait on it. Cancellation is dropped silently; any other
        /// exception is reported to Analytics as non-fatal and logged at Error level.
        /// </summary>
        public static async void RunNotAwaited(Task task) {
            if (task == null) {
                throw new ArgumentNullException(nameof(task));
            }

            try {
                await task.ConfigureAwait(false);
            }
            catch (OperationCanceledException) {
                // task cancelled
            }
            catch (Exception ex) {
                Analytics.ReportException(ex, false, new Dictionary<string, string>{ {"Message", "Failed TaskHelper.RunNotAwaited()" } });
                Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Shared by all callers; every read and write happens inside lock (UniqueTasks).
        /// </summary>
        private static readonly Dictionary<UniqueTaskIdentifier, Task> UniqueTasks = new Dictionary<UniqueTaskIdentifier, Task>();

        public static async Task<T> RunUnique<T>(string name, Func<Task<T>> taskAction, object parameter = null) {
            if (taskAction == null) {
                throw new ArgumentNullException(nameof(taskAction));
            }

            UniqueTaskIdentifier uti = new UniqueTaskIdentifier(name, typeof(T), parameter);
            Task<T> task = null;

            // Lookup, replacement and insertion share one lock, so two callers cannot both start a
            // task for the same key.
            lock (UniqueTasks) {
                // Check if task is already running
                if (UniqueTasks.ContainsKey(uti)) {
                    // We're checking values of allocated parameters.
                    Logger.Debug($"Task {uti.UniqName} is already started.");
                    // Cast succeeds because typeof(T) is part of the key.
                    task = (Task<T>) UniqueTasks[uti];
                }

                // We have to remove all non-unique tasks from our Dictionary, 
                // currently it's just locking our entire app after extended runs.
                if (task == null || task.IsFaulted) {
                    // A faulted entry is replaced with a fresh run instead of passing its
                    // exception to new callers.
                    if (task != null) {
                        UniqueTasks.Remove(uti);
                    }
                    Logger.Debug($"Starting task {uti.UniqName}");
                    // Task.Run with a Func<Task<T>> unwraps the inner task, so the stored entry
                    // completes when taskAction's task completes.
                    task = Task.Run(taskAction);
                    UniqueTasks.Add(uti, task);
                }
            }

            try {
                // Example: A and B call with the same key and B gets A's task. Whichever awaiter
                // resumes first removes the key, and the other's finally finds nothing to remove.
                // A caller arriving after that starts a new run.
                return await task.ConfigureAwait(false);
            }
            finally {
                // Removal runs on both success and failure, so later callers never reuse a
                // completed result.
                lock (UniqueTasks) {
                    if (UniqueTasks.ContainsKey(uti)) {
                        Logger.Debug($"Task {uti.UniqName} finished.");
                        UniqueTasks.Remove(uti);
                    }
                }
            }
        }
    }
}
