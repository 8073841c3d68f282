/*
 * Tab bar kinds. Home is zero, while None has the value 5.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum TabBarType
    {
        Home,
        Training,
        Programs,
        Articles,
        More,
        None,
        Meals,
        LetsGo
    }
}
