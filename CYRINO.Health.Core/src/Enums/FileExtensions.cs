/*
 * File kinds whose Display attribute holds the extension, ".pdf" or ".doc".
 */
namespace CYRINO.Health.Core.Enums
{
    public enum FileExtensions
    {
        [Display(".pdf", "")]
        Pdf,
        [Display(".doc", "")]
        Doc
    }
}
