/*
 * Animates the start screen carousel while pages scroll: each page is pinned in place and faded,
 * while its two inner layouts slide and fade faster than the page itself. For example, at position
 * 0.2 the page alpha is 0.8, the inner alpha is 1 − 0.2 × 2.5 = 0.5, and the inner layouts shift
 * by 0.12 of the page width.
 */
using System;

using Android.Support.V4.View;
using Android.Views;
using CYRINO.Health.Droid.CustomUI.Controls.ViewPagerIndicator;

namespace CYRINO.Health.Droid.Views.StartScreen
{
	public class StartScreenCarouselPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
	{
		// Constants which states how much faster
		// main content will be faster comparing to background
		private const float MainControlsAlphaMultiplier = 2.5f;
		private const float TranslationMultiplier = 0.6f;

		public void TransformPage(View page, float position)
		{
			try
			{
				var pageWidth = page.Width;

				var views = new View[2];
				views[0] = page.FindViewById(Resource.Id.relativeLayout1);
				views[1] = page.FindViewById(Resource.Id.relativeLayout2);

				if (position <= 1)
				{
					var alpha = 1 - Math.Abs(position) * MainControlsAlphaMultiplier;
					var transition = pageWidth * TranslationMultiplier * position;

					// Cancels the pager's own horizontal offset for this page, so the page stays
					// put while it fades.
					page.TranslationX = (pageWidth * -position);

					page.Alpha = (1 - Math.Abs(position));

					foreach (var v in views)
					{
						// A page that lacks either layout still animates the one it has.
						if (v == null) continue;
						v.TranslationX = transition;
						v.Alpha = alpha;
					}
				}
			}
			catch (Exception ex)
			{
			}
			
		}
	}
}
