// Stands in for Android.OS.Looper and Handler: the main loop. Work posted from any thread waits in a
// queue until the host's main thread runs it (RunPending between the host's commands).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();
        readonly List<(long due, long seq, Action action, Handler owner)> queue = new List<(long, long, Action, Handler)>();
        long seq;

        Looper() { Thread = System.Threading.Thread.CurrentThread; }

        public static Looper MainLooper => main;
        public static Looper MyLooper() => System.Threading.Thread.CurrentThread == main.Thread ? main : null;

        public Thread Thread { get; private set; }
        public bool IsCurrentThread => System.Threading.Thread.CurrentThread == Thread;

        // Makes the calling thread the main thread; the host calls it once before it creates the app.
        public static void PrepareMainLooper() => main.Thread = System.Threading.Thread.CurrentThread;

        static long Now => System.Environment.TickCount64;

        internal void Enqueue(Action action, long delayMillis, Handler owner)
        {
            lock (queue)
                queue.Add((Now + Math.Max(0, delayMillis), seq++, action, owner));
        }

        bool TakeDue(out Action action, out long wait)
        {
            lock (queue)
            {
                action = null;
                wait = -1;
                if (queue.Count == 0)
                    return false;
                var next = 0;
                for (var i = 1; i < queue.Count; i++)
                    if (queue[i].due < queue[next].due || (queue[i].due == queue[next].due && queue[i].seq < queue[next].seq))
                        next = i;
                wait = queue[next].due - Now;
                if (wait > 0)
                    return false;
                action = queue[next].action;
                queue.RemoveAt(next);
                return true;
            }
        }

        // Runs every message that is due now, including those the run itself posts without delay.
        public int RunPending()
        {
            var count = 0;
            while (TakeDue(out var action, out _))
            {
                action();
                count++;
            }
            return count;
        }

        // Time in milliseconds until the next message is due, or -1 when the queue is empty.
        public long NextDueIn
        {
            get
            {
                lock (queue)
                {
                    var wait = -1L;
                    foreach (var m in queue)
                        wait = wait < 0 ? Math.Max(0, m.due - Now) : Math.Min(wait, Math.Max(0, m.due - Now));
                    return wait;
                }
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        internal static readonly Handler Main = new Handler(Looper.MainLooper);
        readonly Looper looper;

        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }
        public Handler(Looper looper) { this.looper = looper; }

        public Looper Looper => looper;
        public bool Post(Action action) { looper.Enqueue(action, 0, this); return true; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Enqueue(action, delayMillis, this); return true; }
    }
}
