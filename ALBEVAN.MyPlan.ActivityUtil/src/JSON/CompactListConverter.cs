/*
 * Writes lists of class objects in a columnar JSON form: the runtime type under "type", the
 * property names once under "structure", and each item's values as an array under "list". ReadJson
 * reverses this by pairing each value array with the structure names by position and converting
 * the result to the named type. Because the pairing is positional, each item must emit its
 * properties in the same order and count as the first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ALBEVAN.MyPlan.ActivityUtil.JSON
{
    public class CompactListConverter : JsonConverter
    {
        public const string TypeKey = "type";
        public const string StructureKey = "structure";
        public const string ListKey = "list";

        /// <summary>
        /// Accepts only closed List&lt;T&gt; where T is a class and is not itself enumerable. For
        /// example, List&lt;LocationChannelEvent&gt; passes, while List&lt;string&gt; and
        /// List&lt;List&lt;Tag&gt;&gt; do not.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            TypeInfo typeInfo = objectType.GetTypeInfo();
            if (typeInfo.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>))
            {
                TypeInfo subType = typeInfo.GenericTypeArguments.Single().GetTypeInfo();
                if (subType.IsClass && !typeof(IEnumerable).GetTypeInfo().IsAssignableFrom(subType))
                {
                    return true;
                }
            }
            return false;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {

            IList list = (IList) value;
            // An empty list is written as {} with no type key, and ReadJson turns that back into
            // an empty list.
            if (list.Count > 0)
            {
                var theList = new JArray();
                var wrapper = GetWrapper(list, serializer);
                foreach (var item in list)
                {
                    var eventObject = JObject.FromObject(item, serializer);
                    var eventArray = new JArray();
                    // Only the values are kept. For example, items {a:1,b:2} and {a:3,b:4} give
                    // structure [a,b] and list [[1,2],[3,4]].
                    foreach (var property in eventObject.Properties())
                    {
                        eventArray.Add(property.Value);
                    }
                    theList.Add(eventArray);
                }
                wrapper.Add(ListKey, theList);
                wrapper.WriteTo(writer);
                
            }
            else
            {
                new JObject().WriteTo(writer);
            }
            
        }

        /// <summary>
        /// Takes the type name and property names from the first element only, serializing it with
        /// the caller's serializer so the names match its contract resolver.
        /// </summary>
        private JObject GetWrapper(IList list, JsonSerializer serializer)
        {
            var wrapper = new JObject
            {
                {TypeKey, list[0].GetType().AssemblyQualifiedName},
                {
                    StructureKey,
                    new JArray(
                        from JProperty prop in JObject.FromObject(list[0], serializer).Properties()
                        select new JValue(prop.Name))
                    }
            };
            return wrapper;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var temp = JObject.Load(reader);
            var elementType = objectType.GetTypeInfo().GenericTypeArguments.Single();
            // A missing type key is the empty-list form, so existingValue is reused if it is a
            // list, or else a new empty List of the element type is created.
            if (temp.GetValue(TypeKey) == null)
            {
                return (existingValue as IList) ?? (IList) Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            }
            var typeName = temp.GetValue(TypeKey).ToObject<string>();
            // The named type must resolve and be assignable to the declared element type;
            // otherwise a JsonSerializationException is thrown before any item is read.
            var type = Type.GetType(typeName);
            if (type == null || !elementType.GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
            {
                throw new JsonSerializationException("Type '" + typeName + "' specified in JSON is not compatible with the list element type '" + elementType.FullName + "'.");
            }
            JArray theJsonList = temp.GetValue(ListKey) as JArray;

            // A newly created list is typed by the type named in the JSON, not by the declared
            // element type.
            IList TList = (existingValue as IList) ?? (IList) Activator.CreateInstance(typeof(List<>).MakeGenericType(type));

            if (theJsonList != null && theJsonList.Count > 0)
            {
                // A missing structure yields objects with no properties, and an inner array
                // shorter than structure makes item[i] throw.
                var structure = temp.GetValue(StructureKey) as JArray ?? new JArray();
                foreach (var item in theJsonList.Children<JArray>())
                {
                    var eventObject = new JObject();
                    for (int i = 0; i < structure.Count; i++)
                    {
                        eventObject.Add(new JProperty(structure[i].ToString(), item[i]));
                    }
                    TList.Add(eventObject.ToObject(type, serializer));
                }
            }

            return TList;
        }
    }
}
