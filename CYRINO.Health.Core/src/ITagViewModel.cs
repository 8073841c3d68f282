/*
 * Tag view model contract: settable Text plus a read-only XStyle Style.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core
{
    public interface ITagViewModel
    {
        string Text { get; set; }
        XStyle Style { get; }
    }
}
