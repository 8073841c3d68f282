/*
 * Registration kinds. Default has no attribute, while Online carries an EnumValue attribute ending
 * in "online".
 */
using CYRINO.Health.Core.Attributes;

namespace CYRINO.Health.Core.Entity.Net.Edge.Enums
{
    public enum RegistrationType
    {
        Default,

        [EnumValue("", "", "online")]
        Online
    }
}
