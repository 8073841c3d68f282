/*
 * Exposes the mocked rating-service settings for editing. Each property reads and writes static
 * QASettings values, except StoredAppVersion, which is kept only in this view model. Changing
 * MockAppVersion also raises IsDecreaseEnabled and StoredAppVersion so the bound controls update
 * together.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Commands;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
	using QASettings = CYRINO.Health.Core.QASettings;

	public class QARequestRatingFeatureViewModel : AlbevanViewModel
	{
		private int _storedAppVersion;

		public bool IsEnabled
		{
			get { return QASettings.IsMockRatingServiceEnabled; }
			set
			{
				QASettings.IsMockRatingServiceEnabled = value;
				RaisePropertyChanged(nameof(IsEnabled));
			}
		}

		public int MockAppVersion
		{
			get { return QASettings.MockAppCurrentBuild; }
			set
			{
				QASettings.MockAppCurrentBuild = value;
				RaisePropertyChanged(nameof(MockAppVersion));
				RaisePropertyChanged(() => IsDecreaseEnabled);
				RaisePropertyChanged(() => StoredAppVersion);
			}
		}

		public int StoredAppVersion
		{
			get { return _storedAppVersion; }
			set
			{
				_storedAppVersion = value;
				RaisePropertyChanged(nameof(StoredAppVersion));
			}
		}

		public bool IsDecreaseEnabled
		{
			get
			{
				// True only when the mock build is strictly higher: 12 against 10 gives true, 10
				// against 10 gives false.
				return MockAppVersion > StoredAppVersion;
			}
		}

		public string MinLaunches
		{
			get { return QASettings.MinLaunches.ToString(); }
			set
			{
				// Empty input is ignored so the setting keeps its value; any other text must parse
				// as an integer.
				if (string.IsNullOrEmpty(value))
				{
					return;
				}

				QASettings.MinLaunches = int.Parse(value);
				RaisePropertyChanged(nameof(MinLaunches));
			}
		}
	}
}
