/*
 * Immutable record that pairs a bottom-bar menu item id with its TabBarType and the view-model
 * Type the item leads to.
 */
using CYRINO.Health.Core.Enums;
using System;

namespace CYRINO.Health.Droid.CustomUI.Controls.BottomBar
{
	public class BottomButtonInfo
	{
		public int Id { get; }

		public TabBarType Type { get; }

		public Type ViewModelType { get; }

		public BottomButtonInfo(int id, TabBarType type, Type viewModelType)
		{
			Id = id;
			Type = type;
			ViewModelType = viewModelType;
		}
	}
}
