/*
 * Checks custom MvvmCross target bindings by name. A registry is filled through the app Setup's
 * non-public FillTargetFactories, then bindings are created on a plain View and given values. The
 * registry is built once in a static field and shared by every test in the class.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid;
using MvvmCross.Binding.Bindings.Target.Construction;
using Xunit;

namespace Droid.Tests
{
    /// <summary>
    /// The custom binding names Setup registers, each moving a view model value to its view.
    /// </summary>
    public class BindingTests
    {
        private static readonly IMvxTargetBindingFactoryRegistry Registry = CreateRegistry();

        private static IMvxTargetBindingFactoryRegistry CreateRegistry()
        {
            var registry = new MvxTargetBindingFactoryRegistry();
            // Only the registrations are wanted, not the app start that the constructor makes.
            var setup = RuntimeHelpers.GetUninitializedObject(typeof(Setup));
            // Called by reflection because the method is non-public; if its name or parameter list
            // changes, GetMethod returns null and Invoke throws a NullReferenceException.
            typeof(Setup).GetMethod("FillTargetFactories", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(setup, new object[] { registry });
            return registry;
        }

        private static void Bind(object view, string name, object value)
        {
            // The binding name is the failure message when no factory matches the view and name.
            Assert.True(Registry.TryCreateBinding(view, name, out var binding), name);
            binding.SetValue(value);
        }

        [Fact]
        public void VisibilityAndColourBindingsSetTheirViews()
        {
            var view = new View(Application.Context);
            Bind(view, "AnimatedVisibility", false);
            Assert.Equal(ViewStates.Gone, view.Visibility);
            Bind(view, "AnimatedVisibility", true);
            Assert.Equal(ViewStates.Visible, view.Visibility);

            // The three components reach the drawable in the same order, with alpha set to fully
            // opaque 255.
            Bind(view, "MvxBackgroundColor", new XColor(10, 20, 30));
            Assert.Equal(new Color(10, 20, 30, 255), ((ColorDrawable)view.Background).Color);
        }
    }
}
