/*
 * Picks kilometres when the state is one of the Canadian codes, matched case-sensitively, and
 * miles otherwise.
 */
namespace CYRINO.Health.Core.Enums
{
    public static class UnitOfDistanceExtension
    {
        public static UnitOfDistance GetBasedOnState(string state)
        {
            return AppSettings.StatesOfCanada.ContainsKey(state) ? UnitOfDistance.Kilometer : UnitOfDistance.Mile;
        }
    }
}
