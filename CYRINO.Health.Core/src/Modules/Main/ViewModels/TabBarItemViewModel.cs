/*
 * Data holder for one bottom-tab entry: its title, normal and selected image names, analytics tag
 * and tab kind. The constructor sets all of these, and the selected image is null when it is not
 * passed.
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Main.ViewModels
{
    public class TabBarItemViewModel
    {
        public string Title { get; set; }
        public string ImageName { get; set; }
        public string ImageSelectedName { get; set; }
        public string AnalyticsTag { get; set; }
        public TabBarType TabBarType { get; set; }

		public TabBarItemViewModel(string title, string imageName, string analyticsTag, TabBarType tabBarType, string imageSelectedName = null)
		{
			Title = title;
			ImageName = imageName;
			ImageSelectedName = imageSelectedName;
			AnalyticsTag = analyticsTag;
			TabBarType = tabBarType;
		}
    }
}
