/*
 * Attribute that carries three strings: a UI value, an API value and a parse value. Each is set
 * from an optional constructor argument that defaults to an empty string.
 */
using System;
namespace CYRINO.Health.Core.Attributes
{
    public class EnumValueAttribute : Attribute
    {
        public EnumValueAttribute(string uiValue = "", string apiValue = "", string parseValue = "")
        {
            this.ValueUi = uiValue;
            this.ValueApi = apiValue;
            this.ValueParse = parseValue;
        }

        #region Properties

        public string ValueUi { get; set; }

        public string ValueApi { get; set; }

        public string ValueParse { get; set; }

        #endregion
    }
}
