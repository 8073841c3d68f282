/*
 * Scroll listener that raises OnScrollDirectionChanged on every scroll callback: Down for a
 * positive dy, Up for a negative dy and None for zero, whether or not the direction actually
 * changed.
 */
namespace CYRINO.Health.Droid.CustomUI.Controls
{
	using System;
	using MvvmCross.Platform.Core;
	using Android.Support.V7.Widget;

	#region Global Types

	public class ScrollListenerX : RecyclerView.OnScrollListener
	{
		#region Public Events

		public event EventHandler<MvxValueEventArgs<ScrollDirection>> OnScrollDirectionChanged;

		#endregion

		#region Public Overrides

		public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
		{
			if (dy > 0)
			{
				OnScrollDirectionChanged?.Raise(this, ScrollDirection.Down);
			}
			else if (dy < 0)
			{
				OnScrollDirectionChanged?.Raise(this, ScrollDirection.Up);
			}
			else
			{
				OnScrollDirectionChanged?.Raise(this, ScrollDirection.None);
			}
			base.OnScrolled(recyclerView, dx, dy);
		}

		#endregion
	}

	#endregion
}
