/*
 * Converts an Activity to and from UTF-8 JSON with camelCase names, $type metadata on objects, and
 * channel event lists in ChannelCompactingConverter's columnar form. Serialize first populates
 * calculated fields so derived detail values are written, omits null properties, and writes the
 * bytes to the caller's stream without flushing or closing it. Deserialize reads the rest of the
 * stream as text and parses it with matching settings.
 */
using System.IO;
using System.Text;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ALBEVAN.MyPlan.ActivityUtil.JSON
{
    public class CompressedJsonActivityTransformer : IActivitySerializer, IActivityDeserializer
    {
        public void Serialize(Activity activity, Stream stream)
        {
            activity.PopulateCalculatedFields();

            var jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Objects,
                Converters = {new ChannelCompactingConverter()}
            };
            var jsonPayload = JsonConvert.SerializeObject(activity, jsonSerializerSettings);
            var payloadBytes = Encoding.UTF8.GetBytes(jsonPayload);
            stream.Write(payloadBytes, 0, payloadBytes.Length);
        }


        public Activity Deserialize(Stream stream)
        {
            var sr = new StreamReader(stream);
            return Deserialize(sr.ReadToEnd());
        }

        public Activity Deserialize(string jsonData)
        {
            // The same converter has to be registered for reading too, or the compact {type,
            // structure, list} objects would not be expanded back into event lists.
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Converters = {new ChannelCompactingConverter()},
                TypeNameHandling = TypeNameHandling.Objects
            };

            return JsonConvert.DeserializeObject<Activity>(jsonData, jsonSerializerSettings);
            
        }
    }
}
