// Plays Android starting the app, and the user's finger. On its own main thread (the main looper, with the
// SynchronizationContext Android gives it) it fills the application context (data folder, the app's assets,
// resources, manifest and Resource ids), launches the app's [Activity(MainLauncher = true)] and runs what
// the app posts. Send hands it one command, waits until the app is quiet and returns the screen (Screen.cs).
// Commands: set Property value | do Command [argument] | in List[2] | up | tap IdName | back | home | launch |
// gps LAT LON | hr BPM | hr off | quit; an empty line just shows the screen. home is the Home button (the app goes
// to the background); launch taps the app's icon: a task in the background comes back, and after the app has
// closed Android starts its launcher activity again in the same process. gps and hr drive the stand-in GPS
// receiver and heart-rate strap, as an emulator's console drives a phone's sensors. An argument List[2] is
// item 2 of a list property; set hands its value as typed (an empty one as "").
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Environment = System.Environment;

namespace AndroidHost
{
    public sealed class AppHost : IDisposable
    {
        readonly Assembly app;
        readonly string dataFolder;
        readonly BlockingCollection<(string command, TaskCompletionSource<string> reply)> commands = new BlockingCollection<(string, TaskCompletionSource<string>)>();
        readonly ConcurrentQueue<string> notes = new ConcurrentQueue<string>();
        readonly Screen screen = new Screen();
        Thread thread;
        Type launcher;
        bool quit;

        public AppHost(Assembly app, string dataFolder)
        {
            this.app = app;
            this.dataFolder = dataFolder;
        }

        // The data folder: CYRINO_DATA_DIR, else ~/.cyrino-health.
        public static string DefaultDataFolder => Environment.GetEnvironmentVariable("CYRINO_DATA_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cyrino-health");

        // Longer than the app's short waits (Task.Delay up to 500 ms) before it moves on; a longer one shows on a later screen.
        public int QuietMillis { get; set; } = 600;
        public int MaxSettleMillis { get; set; } = 10000;
        public bool Running => thread != null && !quit;

        public string Start()
        {
            thread = new Thread(MainThread) { Name = "main", IsBackground = true };
            thread.Start();
            return Send("");
        }

        public string Send(string command)
        {
            var reply = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            if (quit)
                return "(the host has quit)";
            commands.Add((command, reply));
            return reply.Task.Wait(MaxSettleMillis * 3) ? reply.Task.Result : "(no answer: the main thread is busy)";
        }

        public void Dispose()
        {
            if (Running)
                Send("quit");
        }

        void MainThread()
        {
            Looper.PrepareMainLooper();
            SynchronizationContext.SetSynchronizationContext(new LooperContext());
            Console.SetError(new ToastCatcher(Console.Error, notes));
            Guard(Launch);
            while (!quit)
            {
                if (!commands.TryTake(out var next, 20))
                {
                    Guard(() => Looper.MainLooper.RunPending());
                    continue;
                }
                var result = Guard(() => Execute(next.command ?? ""));
                if (result != null)
                    notes.Enqueue(result);
                Settle();
                var shown = new List<string>();
                while (notes.TryDequeue(out var note))
                    shown.Add(note);
                shown.Add(screen.Print());
                next.reply.SetResult(string.Join(Environment.NewLine, shown));
            }
        }

        void Launch()
        {
            Host.DataFolder = dataFolder;
            // The app's personal folder (SpecialFolder.Personal) is its files folder, as on Android.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName);
            // The device's gallery (SpecialFolder.MyPictures) is the data folder's Pictures folder.
            Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", Directory.CreateDirectory(Path.Combine(dataFolder, "Pictures")).FullName);
            var folder = Path.Combine(AppContext.BaseDirectory, "App");
            Host.AssetsFolder = Path.Combine(folder, "Assets");
            Host.ResourcesFolder = Path.Combine(folder, "Resources");
            if (File.Exists(Path.Combine(folder, "AndroidManifest.xml")))
                Host.ReadManifest(Path.Combine(folder, "AndroidManifest.xml"));
            var types = app.GetTypes();
            var resource = types.FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            if (resource != null)
                Host.RegisterResources(resource);
            ActivityThread.Launch(launcher = types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        // Runs the main loop until the app is quiet: no HTTP request in flight, no work waiting for or running on a
        // pool thread and, for QuietMillis, no message run or due (or until MaxSettleMillis have passed).
        void Settle()
        {
            var start = Environment.TickCount64;
            var quietSince = start;
            while (Environment.TickCount64 - start < MaxSettleMillis)
            {
                if (Guard(() => Looper.MainLooper.RunPending()) != "0" || requests > 0 || ThreadPool.PendingWorkItemCount > 0 || BusyPoolThreads() > 0)
                    quietSince = Environment.TickCount64;
                else if (Environment.TickCount64 - quietSince >= QuietMillis)
                {
                    var due = Looper.MainLooper.NextDueIn;
                    if (due < 0 || due > QuietMillis)
                        return;
                }
                Thread.Sleep(10);
            }
        }

        // Pool threads running work (a database call, a parse) that has not yet posted to the main thread.
        static int BusyPoolThreads()
        {
            ThreadPool.GetMaxThreads(out var max, out _);
            ThreadPool.GetAvailableThreads(out var available, out _);
            return max - available;
        }

        // HTTP requests in flight, counted through System.Net.Http's activities.
        static int requests;
        static readonly ActivityListener Http = new ActivityListener
        {
            ShouldListenTo = source => source.Name == "System.Net.Http",
            Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.AllData,
            ActivityStarted = activity => Interlocked.Increment(ref requests),
            ActivityStopped = activity => Interlocked.Decrement(ref requests)
        };

        static AppHost() => ActivitySource.AddActivityListener(Http);

        // Runs an action on the main thread; an exception is noted on the screen (and written in full to stderr).
        string Guard(Func<object> action)
        {
            try
            {
                return action()?.ToString();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                var inner = e is TargetInvocationException || e is AggregateException ? e.GetBaseException() : e;
                notes.Enqueue($"error: {inner.GetType().Name}: {inner.Message}");
                return null;
            }
        }

        void Guard(Action action) => Guard(() => { action(); return null; });

        string Execute(string line)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts.Length == 0 ? "" : parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : null;
            var (name, value) = Split(rest);
            switch (verb)
            {
                case "":
                    return null;
                case "set":
                    var property = screen.Targets().Select(t => (t, p: Screen.Property(t, name))).FirstOrDefault(x => x.p?.SetMethod?.IsPublic == true);
                    if (property.p == null)
                        return $"no settable property {name}";
                    var typed = Regex.Match(line, @"^\s*\S+\s+\S+ ?(.*)$", RegexOptions.Singleline).Groups[1].Value;
                    property.p.SetValue(property.t, Convert(Argument(typed), property.p.PropertyType));
                    return null;
                case "do":
                    var command = Value(name) as ICommand;
                    if (command == null)
                        return $"no command {name}";
                    var argument = Convert(Argument(value), ParameterType(command));
                    if (!command.CanExecute(argument))
                        return $"{name} cannot execute now";
                    command.Execute(argument);
                    return null;
                case "in":
                    var item = Argument(rest);
                    if (item is string)
                        item = Value(rest);
                    if (item == null || Screen.IsScalar(item.GetType()))
                        return $"no item {rest}";
                    screen.Enter(rest, item);
                    return null;
                case "up":
                    return screen.Up() ? null : "not in an item";
                case "tap":
                    return Tap(rest ?? "");
                case "back":
                    ActivityThread.PressBack();
                    return null;
                case "home":
                    ActivityThread.PressHome();
                    return null;
                case "launch":
                    if (ActivityThread.Top != null && !ActivityThread.InBackground)
                        return "the app is open already";
                    ActivityThread.Launch(launcher);
                    return null;
                case "gps":
                    if (!double.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                        || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
                        return "gps LAT LON, in degrees";
                    Android.Locations.LocationManager.SetPosition(latitude, longitude);
                    return null;
                case "hr":
                    if (rest == "off")
                        Android.Bluetooth.HeartRateStrap.SwitchOff();
                    else if (int.TryParse(rest, out var bpm) && bpm > 0 && bpm < 256)
                        Android.Bluetooth.HeartRateStrap.SetRate(bpm);
                    else
                        return "hr BPM (1 to 255) | hr off";
                    return null;
                case "quit":
                    quit = true;
                    return "bye";
                default:
                    return "commands: set Property value | do Command [argument] | in List[2] | up | tap IdName | back | home | launch | gps LAT LON | hr BPM | hr off | quit";
            }
        }

        static (string, string) Split(string rest)
        {
            var parts = (rest ?? "").Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            return (parts.Length > 0 ? parts[0] : null, parts.Length > 1 ? parts[1] : null);
        }

        // "List[2]" is item 2 of the list property List; other text stays text.
        object Argument(string text)
        {
            var match = Regex.Match(text ?? "", @"^(\w+)\[(\d+)\]$");
            return match.Success && Value(match.Groups[1].Value) is IEnumerable list
                ? list.Cast<object>().ElementAtOrDefault(int.Parse(match.Groups[2].Value)) ?? text
                : text;
        }

        object Value(string name) => screen.Targets().Select(t => Screen.Property(t, name)?.GetValue(t)).FirstOrDefault(v => v != null);

        static object Convert(object value, Type type)
        {
            if (!(value is string text) || type == typeof(string) || type == typeof(object))
                return value;
            if (text == "null")
                return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.Parse(type, text, true) : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        // The T of an MvxCommand<T> or MvxAsyncCommand<T>; object for the others.
        static Type ParameterType(ICommand command)
        {
            for (var t = command.GetType(); t != null; t = t.BaseType)
                if (t.IsGenericType && t.Name.Contains("Command") && t.GetGenericArguments().Length == 1)
                    return t.GetGenericArguments()[0];
            return typeof(object);
        }

        // Clicks the shown view whose id has this name (in the dialog on top, else the top activity), else the
        // bottom navigation item, else the options menu item (or the up button, "home") with that id. "tap IdName
        // text" picks the view showing that text, "tap ListId 2" row 2 of a list; a view that takes no click
        // passes the tap to the nearest parent that does.
        string Tap(string name)
        {
            var (id, text) = Split(name);
            var activity = ActivityThread.Top;
            var named = Screen.Tree(Screen.TopWindow()).Where(v => v.Id != 0 && string.Equals(Host.ResourceName("id", v.Id), id, StringComparison.OrdinalIgnoreCase)).ToList();
            var list = named.OfType<Android.Support.V7.Widget.RecyclerView>().FirstOrDefault(v => v.IsShown);
            if (list != null && int.TryParse(text, out var position))
                return list.FindViewHolderForAdapterPosition(position)?.ItemView.PerformClick() == true ? null : $"{name}: no row {position} takes a tap";
            var views = named.Where(v => text == null || (v as Android.Widget.TextView)?.Text == text).ToList();
            var view = views.FirstOrDefault(v => v.IsShown) ?? views.FirstOrDefault();
            if (view != null && (!view.IsShown || !view.Enabled))
                return !view.IsShown ? $"{name} is not shown" : $"{name} is not enabled";
            for (var v = view; v != null; v = v.Parent as View)
                if (v.PerformClick())
                    return null;
            if (view != null)
                return $"{name} does nothing on a tap";
            var ids = Host.ResourceNames.TryGetValue("id", out var names) ? names.Where(n => string.Equals(n.Value, id, StringComparison.OrdinalIgnoreCase)).Select(n => n.Key).ToList() : new List<int>();
            var bar = Screen.Tree(Screen.TopWindow()).OfType<Android.Support.Design.Widget.BottomNavigationView>().FirstOrDefault(b => b.IsShown && ids.Any(i => b.Menu.FindItem(i) != null));
            if (bar != null)
            {
                bar.SelectItem(ids.First(i => bar.Menu.FindItem(i) != null));
                return null;
            }
            return activity != null && ids.Any(activity.PerformOptionsItem) ? null : $"no view or menu item {name} took the tap";
        }

        // Android's main-thread SynchronizationContext: awaits on the main thread come back on the main loop.
        sealed class LooperContext : SynchronizationContext
        {
            readonly Handler handler = new Handler(Looper.MainLooper);

            public override void Post(SendOrPostCallback d, object state) => handler.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Looper.MainLooper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    handler.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        // Passes the log on to stderr and keeps the toasts, snackbars, posted notifications and intents started for
        // other apps (Log tags Toast, Snackbar, Notification, Intent) for the next screen.
        sealed class ToastCatcher : TextWriter
        {
            static readonly string[] Shown = { "Toast", "Snackbar", "Notification", "Intent" };
            readonly TextWriter inner;
            readonly ConcurrentQueue<string> notes;

            public ToastCatcher(TextWriter inner, ConcurrentQueue<string> notes)
            {
                this.inner = inner;
                this.notes = notes;
            }

            public override System.Text.Encoding Encoding => inner.Encoding;
            public override void Write(char value) => inner.Write(value);

            public override void WriteLine(string value)
            {
                var tag = value == null ? null : Shown.FirstOrDefault(t => value.StartsWith($"I/{t}: "));
                if (tag != null)
                    notes.Enqueue($"{tag.ToLowerInvariant()}: {value.Substring(tag.Length + 4)}");
                inner.WriteLine(value);
            }
        }
    }
}
