// Stands in for Android.Content.BroadcastReceiver and IntentFilter, with Context's RegisterReceiver,
// UnregisterReceiver and SendBroadcast: a broadcast reaches, on the main loop, every registered receiver
// whose filter names its action.
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        internal static readonly List<(BroadcastReceiver receiver, IntentFilter filter, Context context)> Registered = new List<(BroadcastReceiver, IntentFilter, Context)>();

        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }

        public bool HasAction(string action) => actions.Contains(action);
    }

    public abstract partial class Context
    {
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            BroadcastReceiver.Registered.Add((receiver, filter, this));
            // Always null here; Android returns the last sticky broadcast that matches the filter,
            // if there is one.
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver) => BroadcastReceiver.Registered.RemoveAll(r => r.receiver == receiver);

        public void SendBroadcast(Intent intent)
        {
            foreach (var (receiver, filter, context) in BroadcastReceiver.Registered.Where(r => r.filter.HasAction(intent.Action)).ToList())
                Handler.Main.Post(() => receiver.OnReceive(context, intent));
        }
    }
}
