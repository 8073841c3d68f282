// Stands in for Android.Content.Intent and ActivityFlags: what to start (an activity or service type, or
// an action with data for another app) and its extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000,
        ClearTop = 0x4000000, ReorderToFront = 0x20000, NoAnimation = 0x10000, ClearTask = 0x8000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// Component holds the type here, not a ComponentName, and the context is ignored.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }
        /// <summary>
        /// Package is not copied here, unlike Android's copy constructor.
        /// </summary>
        public Intent(Intent other)
        {
            Component = other.Component; Action = other.Action; Data = other.Data; Type = other.Type; Flags = other.Flags;
            Categories.AddRange(other.Categories);
            Extras = other.Extras == null ? null : new Bundle(other.Extras);
        }

        public Type Component { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public string Package { get; private set; }
        public ActivityFlags Flags { get; set; }
        public List<string> Categories { get; } = new List<string>();
        public Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }

        Bundle Bag => Extras ?? (Extras = new Bundle());
        public Intent PutExtras(Bundle extras) { Bag.PutAll(extras); return this; }
        public Intent PutExtra(string name, string value) { Bag.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Bag.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { Bag.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Bag.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { Bag.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, float value) { Bag.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Bag.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Bag.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Bag.Put(name, value); return this; }

        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras?.GetInt(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;

        /// <summary>
        /// Returns the target itself here; Android wraps it in a new chooser intent that carries
        /// the target and title as extras.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;

        public override string ToString() =>
            $"Intent {{ {(Action == null ? "" : "act=" + Action + " ")}{(Data == null ? "" : "dat=" + Data + " ")}{(Type == null ? "" : "typ=" + Type + " ")}{(Component == null ? "" : "cmp=" + Component.FullName + " ")}}}"
            + (Extras == null ? "" : " extras: " + string.Join(", ", System.Linq.Enumerable.Select(Extras.KeySet(), k => k + "=" + (Extras.Get(k) is string[] a ? "[" + string.Join(", ", a) + "]" : Extras.Get(k)))));
    }
}
