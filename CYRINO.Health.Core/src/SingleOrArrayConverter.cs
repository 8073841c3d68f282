/*
 * Lets Json.NET read a List<T> whose JSON value may be either an array or a single item, wrapping
 * a lone item in a one-element list. CanWrite is false, so writing is left to the serializer's
 * default handling.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CYRINO.Health.Core
{
    public class SingleOrArrayConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<T>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            if (token.Type == JTokenType.Array)
            {
                return token.ToObject<List<T>>();
            }
            // Any non-array token, such as {"id":1}, becomes a list of one. ToObject without
            // arguments uses a default serializer, not the one passed in, so that serializer's
            // settings don't apply here.
            return new List<T> { token.ToObject<T>() };
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException(); // won't be called because CanWrite returns false
        }
    }
}
