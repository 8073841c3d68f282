/*
 * Image file kinds whose fully qualified Display attribute holds the extension; for example, Jpg
 * holds ".jpg".
 */
namespace CYRINO.Health.Core.Extensions
{
    public enum ImageType
    {
        [CYRINO.Health.Core.Enums.Display(".png", "")]
        Png,
        [CYRINO.Health.Core.Enums.Display(".jpg", "")]
        Jpg,
        [CYRINO.Health.Core.Enums.Display(".pdf", "")]
        Pdf
    }
}
