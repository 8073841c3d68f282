/*
 * Tests the helpers and converters the Android views use: visibility converters, the current-index
 * list converter, corner radii parsed from layout strings, link finding and tag stripping, view
 * model interface resolution, and the map intent under a German culture. Each test calls the
 * helper directly. The map test first registers a lifetime monitor as the current top activity and
 * captures standard error, where it looks for the intent's data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Converters;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Xunit;

namespace Droid.Tests
{
    /// <summary>
    /// The helpers and converters that the views rest on.
    /// </summary>
    public class InfrastructureTests
    {
        /// <summary>
        /// Converts with object as the target type and the invariant culture, so results do not
        /// depend on the machine's culture.
        /// </summary>
        private static object Convert(MvvmCross.Platform.Converters.IMvxValueConverter converter, object value, object parameter = null) =>
            converter.Convert(value, typeof(object), parameter, CultureInfo.InvariantCulture);

        [Fact]
        public void VisibilityConvertersFollowTheirRules()
        {
            // False gives Gone by default and Invisible with the parameter "invisible".
            Assert.Equal(ViewStates.Gone, Convert(new BooleanVisibilityConverter(), false));
            Assert.Equal(ViewStates.Invisible, Convert(new BooleanVisibilityConverter(), false, "invisible"));
            Assert.Equal(ViewStates.Visible, Convert(new BooleanVisibilityConverter(), true));
            // The inverse nullable converter gives Gone for null and Visible for false.
            Assert.Equal(ViewStates.Gone, Convert(new InverseBooleanNullableVisibilityConverter(), null));
            Assert.Equal(ViewStates.Visible, Convert(new InverseBooleanNullableVisibilityConverter(), false));

            var empty = new EmptyOrDefaultValueVisibilityConverter();
            // An empty string, an empty list and zero count as empty and hide the view, while null
            // stays visible.
            Assert.Equal(ViewStates.Gone, Convert(empty, ""));
            Assert.Equal(ViewStates.Gone, Convert(empty, new List<int>()));
            Assert.Equal(ViewStates.Visible, Convert(empty, new List<int> { 1 }));
            Assert.Equal(ViewStates.Gone, Convert(empty, 0));
            Assert.Equal(ViewStates.Visible, Convert(empty, null));

            // Index 2 yields five flags with only the third one true.
            Assert.Equal(new List<bool> { false, false, true, false, false }, Convert(new CurrentIndexListConverter(), 2));
        }

        [Fact]
        public void CornerRadiiAreReadFromTheLayoutString()
        {
            // Four values are each doubled into eight floats, one pair per corner; with nine
            // values only the first eight are kept, and spaces after commas are allowed.
            Assert.Equal(new float[] { 1, 1, 2, 2, 3, 3, 4, 4 }, LayoutHelper.GetCornerRadii("1,2,3,4"));
            Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6, 7, 8 }, LayoutHelper.GetCornerRadii("1, 2,3,4,5,6,7,8,9"));
            // A single value is converted from dp to pixels, the same as DpToPixels, and every
            // radius gets it.
            var fromDp = DimensionHelper.DpToPixels(3);
            Assert.All(LayoutHelper.GetCornerRadii("3"), r => Assert.Equal(fromDp, r));
        }

        [Fact]
        public void LinksAreFoundAndTagsStripped()
        {
            const string text = "Read <a href=\"https://a.example/x\">the terms</a> and <a>more</a>.";

            var links = LinkFinder.Find(text);

            Assert.Equal(2, links.Count);
            Assert.Equal("https://a.example/x", links[0].Href);
            Assert.Equal("the terms", links[0].Text);
            // An anchor without href gives a null Href, but its text is kept when the tags are
            // stripped.
            Assert.Null(links[1].Href);
            Assert.Equal("Read the terms and more.", LinkFinder.GetTextWithoutTags(text));
        }

        [Fact]
        public void InterfaceViewModelTypesResolveToTheirImplementation()
        {
            Assert.Contains(typeof(HomeViewModel), ViewModelTypeHelper.ResolveInterfaceTypes(typeof(IHomeViewModel)));
            // A concrete type resolves to itself alone.
            Assert.Equal(new[] { typeof(HomeViewModel) }, ViewModelTypeHelper.ResolveInterfaceTypes(typeof(HomeViewModel)));
        }

        [Fact]
        public void MapOpensAtTheCoordinatesInADeviceLanguageWithDecimalCommas()
        {
            var top = new MvxAndroidLifetimeMonitor();
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(top);
            // Resuming a new activity makes the monitor report it as the top activity the map is
            // opened from.
            top.OnActivityResumed(new Android.App.Activity());
            var culture = CultureInfo.CurrentCulture;
            var error = Console.Error;
            var log = new StringWriter();
            // German writes decimals with a comma, yet the expected data keeps dots, so the
            // coordinates must be formatted without the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Console.SetError(log);
            try
            {
                new ExternalMaps().OpenMap(52.5219, 13.4132, "Alexanderplatz 1");
            }
            finally
            {
                // Standard error and the culture are restored even if OpenMap throws.
                Console.SetError(error);
                CultureInfo.CurrentCulture = culture;
            }

            // The address is percent-encoded, with its space as %20.
            Assert.Contains("dat=geo:52.5219,13.4132?q=Alexanderplatz%201 ", log.ToString());
        }
    }
}
