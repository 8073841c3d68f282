/*
 * Fades the scheduler bubble and slides it left as it moves below the bottom of the screen. On
 * each scroll it reads the bubble container's position on screen and measures how far its bottom
 * edge passes the screen height. It scales both opacity and leftward shift by that overflow as a
 * share of the bubble's height. Nothing happens until SchedulerRecyclerAdapter assigns
 * BubbleHolder.
 */
using Android.Support.V7.Widget;
using Android.Widget;

using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter
{
    public class ScrollListenerBubble : RecyclerView.OnScrollListener
    {
        private readonly int _screenHeight;
        /// <summary>
        /// Leftward shift in pixels, equal to 35dp, reached when the overflow equals the full
        /// bubble height.
        /// </summary>
        private readonly int _initialLeftPosition = (int)-DimensionHelper.DpToPixels(35f);

        public ScrollListenerBubble(int screenHeight)
        {
            this._screenHeight = screenHeight;
        }

        public RelativeLayout BubbleHolder { get; set; }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            if (this.BubbleHolder != null)
            {
                var locationArray = new int[2];
                this.BubbleHolder?.GetLocationOnScreen(locationArray);
                // Index 1 of GetLocationOnScreen's result is the y coordinate of the container's
                // top edge.
                var topPosition = locationArray[1];
                var bubbleHeight = this.BubbleHolder.Height;

                // With the top at or above the screen's top edge, alpha and translation keep their
                // last values.
                if (topPosition > 0)
                {
                    var alpha = 1f;
                    var translationAmount = 0;
                    // Pixels by which the bubble's bottom edge lies below the screen; zero or less
                    // means it is fully on screen, which leaves alpha 1 and no shift.
                    var lowestPosition = topPosition + bubbleHeight - this._screenHeight;
                    if (lowestPosition > 0)
                    {
                        // Example: screen 1920, top 1860, height 120 gives an overflow of 60.
                        // Alpha is then 1 - 60/120 = 0.5. If the initial shift is -105 px, the
                        // translation is -105 * 60 / 120 = -52.5, truncated to -52.
                        alpha = 1 - (float)(lowestPosition / (float)bubbleHeight);
                        translationAmount = (int)(this._initialLeftPosition * lowestPosition / (float)bubbleHeight);
                    }

                    this.BubbleHolder.Alpha = alpha;
                    this.BubbleHolder.TranslationX = translationAmount;
                }
            }

            base.OnScrolled(recyclerView, dx, dy);
        }
    }
}
