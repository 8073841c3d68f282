/*
 * Extends the support-library bottom navigation bar so item highlighting is driven by a
 * ButtonsInfo mapping from TabBarType to menu item ids. UpdateBottomBarHighLight checks the mapped
 * item and records the choice in ButtonsInfo.SelectedType. On state save, ButtonsInfo is written
 * as JSON into a Bundle next to the base view state; on restore, the saved SelectedType goes back
 * through UpdateBottomBarHighLight. ButtonsInfo must be assigned before highlighting or restoring.
 * The view also draws a top border line and can switch item shifting through reflection.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Internal;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using Newtonsoft.Json;
using System;
using System.Linq.Expressions;
using Newtonsoft.Json.Linq;

namespace CYRINO.Health.Droid.CustomUI.Controls.BottomBar
{
	[Register("common.BottomNavigationViewX")]
	public class BottomNavigationViewX : BottomNavigationView
	{
		private const string BottomStateSerializationKey = "BottomStateSerializationKey";
		private const string SuperStateSerializationKey = "superState";

		/// <summary>
		/// Shared by every instance: a 1 dp stroke in the Gray10 guide color, used for the top
		/// border.
		/// </summary>
		private static readonly Paint Paint = new Paint
		{
			Color = AppRes.ColorGuide.Gray10.ToAndroidColor(),
			StrokeWidth = DimensionHelper.DpToPixels(1),
		};

		public BottomNavigationViewX(Context p0, IAttributeSet p1, int p2) : base(p0, p1, p2)
		{
		}

		public BottomNavigationViewX(Context p0, IAttributeSet p1) : base(p0, p1)
		{
		}

		public BottomNavigationViewX(Context p0) : base(p0)
		{
		}

		public ButtonsInfo ButtonsInfo { get; set; }

		/// <summary>
		/// With None, every mapped item is unchecked and SelectedType keeps its previous value.
		/// Otherwise the item whose id ButtonsInfo's indexer returns for navType is checked, and
		/// navType becomes the selected type. Throws when ButtonsInfo is null.
		/// </summary>
		public void UpdateBottomBarHighLight(TabBarType navType)
		{
			if (ButtonsInfo == null)
			{
				throw new InvalidOperationException($"Need to define {typeof(ButtonsInfo)} at first");
			}

			if (navType == TabBarType.None)
			{
				foreach (var buttonInfo in ButtonsInfo.Buttons)
				{
					Menu.FindItem(buttonInfo.Id).SetChecked(false);
				}
			}
			else
			{
				Menu.FindItem(ButtonsInfo[navType]).SetChecked(true);
				ButtonsInfo.SelectedType = navType;
			}
		}

		/// <summary>
		/// Wraps the base state in a Bundle under the superState key so OnRestoreInstanceState can
		/// unwrap it, and stores the current ButtonsInfo as a JSON string.
		/// </summary>
		protected override IParcelable OnSaveInstanceState()
		{
			var bundle = new Bundle();
			var superState = base.OnSaveInstanceState();
			bundle.PutParcelable(SuperStateSerializationKey, superState);
			bundle.PutString(BottomStateSerializationKey, JsonConvert.SerializeObject(ButtonsInfo));
			return bundle;
		}

		protected override void OnRestoreInstanceState(IParcelable state)
		{
			// A Bundle means the state came from OnSaveInstanceState here, so the highlight is
			// restored first and then the unwrapped base state is handed on. Any other parcelable
			// goes to the base class unchanged.
			if (state is Bundle savedState)
			{
				RestoreNavigationSavedState(savedState);
				var superState = savedState.GetParcelable(SuperStateSerializationKey).JavaCast<IParcelable>();
				base.OnRestoreInstanceState(superState);
			}
			else
			{
				base.OnRestoreInstanceState(state);
			}
		}

		private void RestoreNavigationSavedState(Bundle bundle)
		{
			// Deserializes into the runtime type of the current ButtonsInfo, so ButtonsInfo must
			// already be set when restoring. Only the saved SelectedType is used, and it is
			// applied to the live ButtonsInfo through UpdateBottomBarHighLight.
			var buttonsInfo = (ButtonsInfo)JsonConvert.DeserializeObject(bundle.GetString(BottomStateSerializationKey), ButtonsInfo.GetType());
			UpdateBottomBarHighLight(buttonsInfo.SelectedType);
		}

		public override void OnDrawForeground(Canvas canvas)
		{
			base.OnDrawForeground(canvas);

			// Horizontal line at y = 0 across the full measured width, drawn over the children as
			// a top border.
			canvas.DrawLine(
				0,
				0,
				MeasuredWidth,
				0,
				Paint);
		}

		public void SetShiftMode(bool enableShiftMode, bool enableItemShiftMode)
		{
			// Any exception, such as the reflected field not being found, is swallowed and the bar
			// keeps its current mode.
			try
			{
				// If the first child is not the menu view, nothing changes.
				if (GetChildAt(0) is BottomNavigationMenuView menuView)
				{
					// mShiftingMode is a private field of the menu view, so it is opened through
					// Java reflection, written, closed again, and the field handle is released.
					var shiftingModeField = menuView.Class.GetDeclaredField("mShiftingMode");
					shiftingModeField.Accessible = true;
					shiftingModeField.SetBoolean(menuView, enableShiftMode);
					shiftingModeField.Accessible = false;
					shiftingModeField.Dispose();

					for (var i = 0; i < menuView.ChildCount; i++)
					{
						if (menuView.GetChildAt(i) is BottomNavigationItemView navigationItemView)
						{
							navigationItemView.SetShiftingMode(enableItemShiftMode);
							// Re-applies each item's current checked state so the new shifting
							// mode is laid out with the right selection.
							navigationItemView.SetChecked(navigationItemView.ItemData.IsChecked);
						}
					}
					// Rebuilds the item views from the menu so the new flags take effect.
					menuView.UpdateMenuView();
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
