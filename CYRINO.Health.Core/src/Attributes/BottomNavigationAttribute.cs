/*
 * Marks a target with the TabBarType passed to its constructor, which is exposed through the
 * settable BottomBarType property.
 */
using System;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Attributes
{
    public class BottomNavigationAttribute : Attribute
    {
        public TabBarType BottomBarType { get; set; }

        public BottomNavigationAttribute(TabBarType bottomBarType)
        {
            this.BottomBarType = bottomBarType;
        }
    }
}
