using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Droid;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace Droid.Programs.Tests
{
    /// <summary>
    /// The app's layouts on the Android stand-in, with an inflater that notes each layout asked for.
    /// </summary>
    public class Layouts : LayoutInflater
    {
        public readonly List<int> Inflated = new List<int>();

        static Layouts()
        {
            Host.ResourcesFolder = ResourcesBesideTests();
            Host.RegisterResources(typeof(Resource));
        }

        private static string ResourcesBesideTests([CallerFilePath] string source = "") =>
            Path.Combine(Path.GetDirectoryName(source), "..", "..", "CYRINO.Health.Droid", "Resources");

        public Layouts() : base(Application.Context) { }

        public IMvxAndroidBindingContext Context => new MvxAndroidBindingContext(Application.Context, new MvxSimpleLayoutInflaterHolder(this));

        public ViewGroup Parent => new LinearLayout(Application.Context);

        public int Last => Inflated[Inflated.Count - 1];

        public override View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            Inflated.Add(resource);
            return base.Inflate(resource, root, attachToRoot);
        }

        /// <summary>
        /// An item of the given kind; the rules read only its type.
        /// </summary>
        public static object Item(Type type) => RuntimeHelpers.GetUninitializedObject(type);
    }
}
