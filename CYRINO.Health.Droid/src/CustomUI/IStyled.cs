/*
 * Lets a view be given an XStyle through a write-only property.
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Droid.CustomUI
{
    public interface IStyled
    {
        XStyle Style { set; }
    }
}
