/*
 * An empty settings type with only a parameterless constructor and no data.
 */
namespace ALBEVAN.MobileConfiguration.DTO
{
    public class AppSetting
    {
        public AppSetting()
        {
        }
    }
}
