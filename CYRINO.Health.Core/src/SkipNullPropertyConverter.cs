/*
 * Writes any object as a JSON object holding only its non-null properties, named by JsonProperty's
 * PropertyName when set and by the property name otherwise. Reading is not supported and throws.
 * CanConvert accepts every type, so which types use this converter depends on where it is
 * attached.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;

namespace CYRINO.Health.Core
{
    public class SkipNullPropertyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException("Should be implemented in called class");
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            // GetRuntimeProperties also returns inherited and non-public properties. Apart from
            // supplying the name, JsonProperty and other attributes have no effect here.
            foreach (var propInfo in value.GetType().GetRuntimeProperties())
            {
                var proValue = propInfo.GetValue(value);
                if (proValue != null)
                {
                    var jsonAttribute = propInfo.GetCustomAttribute<JsonPropertyAttribute>();
                    writer.WritePropertyName(jsonAttribute != null && jsonAttribute.PropertyName != null ? jsonAttribute.PropertyName : propInfo.Name);
                    // Values are written through the same serializer, so nested objects use its
                    // settings and converters.
                    serializer.Serialize(writer, proValue);
                }
            }
            writer.WriteEndObject();
        }

        public override bool CanRead
        {
            get { return false; }
        }
    }
}
