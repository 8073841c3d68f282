// Stands in for Android.App.Service, Context's service calls (StartService, BindService, StopService) and
// IServiceConnection: a service is made once per type; its lifecycle and the connection run on the main loop.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.App
{
    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public abstract class Service : ContextWrapper
    {
        static readonly Dictionary<Type, Service> running = new Dictionary<Type, Service>();
        readonly List<IServiceConnection> connections = new List<IServiceConnection>();
        bool started;
        int startId;

        protected Service() : base(Application.Context) { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual bool OnUnbind(Intent intent) => false;
        public virtual void OnDestroy() { }

        // A foreground service shows its notification until it leaves the foreground.
        int foregroundId;
        public void StartForeground(int id, Notification notification) => new NotificationManager().Notify(foregroundId = id, notification);
        public void StopForeground(bool removeNotification)
        {
            if (removeNotification)
                new NotificationManager().Cancel(foregroundId);
        }
        /// <summary>
        /// Stops and destroys the service even while clients are bound, unlike Android, which keeps
        /// a bound service until its last client unbinds.
        /// </summary>
        public void StopSelf() => Handler.Main.Post(() => Stop(GetType(), true));

        static Service Get(Type type, bool create)
        {
            if (!running.TryGetValue(type, out var service) && create)
            {
                service = (Service)Activator.CreateInstance(type);
                running[type] = service;
                service.OnCreate();
            }
            return service;
        }

        internal static void Start(Intent intent) => Handler.Main.Post(() =>
        {
            var service = Get(intent.Component, true);
            service.started = true;
            service.OnStartCommand(intent, 0, ++service.startId);
        });

        internal static void Bind(Intent intent, IServiceConnection connection, Bind flags) => Handler.Main.Post(() =>
        {
            // Without AutoCreate and with no running service, the binding is dropped here. Android
            // keeps it and connects once the service starts.
            var service = Get(intent.Component, (flags & Content.Bind.AutoCreate) != 0);
            if (service == null)
                return;
            service.connections.Add(connection);
            // OnBind runs for every binding here; Android calls it once per distinct intent and
            // hands its cached binder to later clients.
            connection.OnServiceConnected(new ComponentName(Application.Context, intent.Component), service.OnBind(intent));
        });

        internal static void Unbind(IServiceConnection connection) => Handler.Main.Post(() =>
        {
            foreach (var service in new List<Service>(running.Values))
                if (service.connections.Remove(connection) && service.connections.Count == 0)
                {
                    // Gets null here, where Android passes the intent the binding was made with.
                    service.OnUnbind(null);
                    if (!service.started)
                        Stop(service.GetType(), true);
                }
        });

        internal static bool Stop(Type type, bool evenIfBound)
        {
            var service = Get(type, false);
            if (service == null || (!evenIfBound && service.connections.Count > 0))
                return service != null;
            running.Remove(type);
            service.OnDestroy();
            return true;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public static readonly Dictionary<string, Notification> Posted = new Dictionary<string, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel) { }
        public void Notify(int id, Notification notification) => Notify(null, id, notification);

        public void Notify(string tag, int id, Notification notification)
        {
            Posted[tag + ":" + id] = notification;
            Log.Info("Notification", notification.ToString());
        }

        public void Cancel(int id) => Posted.Remove(":" + id);
        public void CancelAll() => Posted.Clear();
    }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public enum NotificationVisibility { Secret = -1, Private = 0, Public = 1 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        public string Id { get; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public int LightColor { get; set; }
        public void EnableVibration(bool vibration) { }
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;

        public PendingIntent ContentIntent { get; set; }
        public Android.Net.Uri Sound { get; set; }
        public override string ToString() => $"{Title}: {Text}";

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetChannelId(string channelId) => this;
            public Builder SetPriority(int pri) => this;
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Notification Build() => notification;
        }
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x8000000 }

    // An intent to start later, as when the user taps a notification.
    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }
        public Intent Intent { get; }
        /// <summary>
        /// Request code and flags are ignored and each call makes a new object, while Android
        /// matches existing pending intents and reuses or replaces them as the flags direct.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(new Intent(intent));
        public void Send() => ActivityThread.Start(Intent, null, -1);
    }

    public class KeyguardManager : Java.Lang.Object
    {
        /// <summary>
        /// Always false here; Android reports whether a secure lock is set.
        /// </summary>
        public bool IsKeyguardSecure => false;
    }
}

namespace Android.Content
{
    [Flags]
    public enum Bind { AutoCreate = 1, DebugUnbind = 2, NotForeground = 4 }

    public interface IServiceConnection : IJavaObject
    {
        void OnServiceConnected(ComponentName name, Android.OS.IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type) { ClassName = type.FullName; PackageName = context.PackageName; }
        public ComponentName(string package, string className) { PackageName = package; ClassName = className; }
        public string PackageName { get; }
        public string ClassName { get; }
    }
}
