/*
 * View model for a program video that reports analytics: a start event on Initialize, a stop event
 * with progress in seconds on back, and a viewed action when TrackVideoCompleted is called.
 * Position is saved to and restored from the state bundle as a string.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks
{
    public class DailyTaskVideoViewModel : AlbevanViewModel<BaseWebViewModelParameters>
    {
        public int Position { get; set; }

        public override System.Threading.Tasks.Task Initialize()
        {
            DisplayTitle = Parameter.Title;
            AnalyticsTitle = DisplayTitle;
            TrackVideoStart();
            return base.Initialize();
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Stored as a decimal string; ReloadFromBundle parses it back with int.Parse and
            // leaves Position unchanged when the key is missing.
            bundle.Data["Position"] = this.Position.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            string value;
            if (state.Data.TryGetValue("Position", out value))
            {
                this.Position = int.Parse(value);
            }
        }


        public void TrackVideoStart()
        {
            // The timestamp in the message is in UTC.
            AnalyticsEx.TrackState("Video", "Video start", $"Member started watching video {this.DisplayTitle} at {System.DateTime.UtcNow}");
        }

        public void TrackVideoClosed()
        {
            // Position is in milliseconds, so dividing by 1000 gives seconds. For example, 90500
            // becomes 90.5.
            var seconds = ((double)this.Position) / 1000;
            AnalyticsEx.TrackState("Video", "Video stopped", $"Member stopped watching video {this.DisplayTitle} at {System.DateTime.UtcNow}. Progress in seconds: {seconds}");
        }

        public void TrackVideoCompleted()
        {
            AnalyticsEx.TrackAction($"Video {this.DisplayTitle} was viewed", this.AnalyticsTitle);
        }

        public override System.Threading.Tasks.Task<bool> OnBackPressed()
        {
            // The stop event is sent with the current Position before the base back handling runs.
            TrackVideoClosed();
            return base.OnBackPressed();
        }
    }
}
