using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.ViewModels;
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
            typeof(Setup).GetMethod("FillTargetFactories", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(setup, new object[] { registry });
            return registry;
        }

        private static void Bind(object view, string name, object value)
        {
            Assert.True(Registry.TryCreateBinding(view, name, out var binding), name);
            binding.SetValue(value);
        }

        [Fact]
        public void TextAndStateBindingsSetTheirViews()
        {
            var context = Application.Context;
            var text = new TextViewX(context);
            Bind(text, "Crossed", true);
            Bind(text, "Underlined", true);
            Assert.True(text.PaintFlags.HasFlag(PaintFlags.StrikeThruText));
            Assert.True(text.PaintFlags.HasFlag(PaintFlags.UnderlineText));
            Bind(text, "Crossed", false);
            Assert.False(text.PaintFlags.HasFlag(PaintFlags.StrikeThruText));

            var seekBar = new SeekBar(context);
            Bind(seekBar, "ProgressX", 40);
            Assert.Equal(40, seekBar.Progress);

            var view = new View(context);
            Bind(view, "IsEnabledWithAlpha", false);
            Assert.False(view.Enabled);
            Assert.True(view.Alpha < 1f);
            Bind(view, "IsEnabledWithAlpha", true);
            Assert.True(view.Enabled);
            Assert.Equal(1f, view.Alpha);

            Bind(view, "AnimatedVisibility", false);
            Assert.Equal(ViewStates.Gone, view.Visibility);
            Bind(view, "AnimatedVisibility", true);
            Assert.Equal(ViewStates.Visible, view.Visibility);
        }

        [Fact]
        public void LookBindingsSetColourAndStyle()
        {
            var context = Application.Context;
            var view = new View(context);
            Bind(view, "MvxBackgroundColor", new XColor(10, 20, 30));
            Assert.Equal(new Color(10, 20, 30, 255), ((ColorDrawable)view.Background).Color);

            var layout = new RelativeLayoutX(context);
            var style = new XStyle { Background = new XColor(1, 2, 3) };
            Bind(layout, "Style", style);
            Assert.Same(style, layout.Style);
        }

        [Fact]
        public void ClickDelayedRunsTheCommandAfterTheClick()
        {
            var view = new View(Application.Context);
            var clicked = new ManualResetEventSlim();
            Bind(view, "ClickDelayed", new MvxCommand(() => clicked.Set()));

            view.PerformClick();

            Assert.True(clicked.Wait(TimeSpan.FromSeconds(5)));
        }
    }
}
