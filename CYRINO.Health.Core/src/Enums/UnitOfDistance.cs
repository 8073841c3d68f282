/*
 * Distance units with Display abbreviations "km" and "mi"; Kilometer is the default.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum UnitOfDistance
    {
        [Display("km", "")]
        Kilometer,
        [Display("mi", "")]
        Mile
    }
}
