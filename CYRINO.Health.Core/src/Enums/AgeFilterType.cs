/*
 * Age ranges used for filtering. Each member's Display attribute holds its label text; for
 * example, Kids_3Y holds "Kids (3 - 6 years)".
 */
namespace CYRINO.Health.Core.Enums
{
    public enum AgeFilterType
    {
        [Display("Kids (3 months - 3 years)", "")]
        Kids_3M,
        [Display("Kids (3 - 6 years)", "")]
        Kids_3Y,
        [Display("Kids (6 - 12 years)", "")]
        Kids_6Y,
        [Display("Youth (12 - 18 years)", "")]
        Youth,
        [Display("Adults (18+)", "")]
        Adults,
        [Display("Seniors (55+)", "")]
        Seniors
    }
}
