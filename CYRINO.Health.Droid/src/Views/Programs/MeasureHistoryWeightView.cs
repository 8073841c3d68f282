/*
 * Declares the weight measure history screen as a portrait activity. It adds no members, so all of
 * its behaviour comes from BaseMeasureHistoryView with MeasureHistoryWeightViewModel.
 */
using Android.App;
using Android.Content.PM;

using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures;
using CYRINO.Health.Droid.Views.Programs.Abstractions;

namespace CYRINO.Health.Droid.Views.Programs
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.CybeTix.Transparent")]
    public class MeasureHistoryWeightView : BaseMeasureHistoryView<MeasureHistoryWeightViewModel>
    {
    }
}
