// Stands in for MvvmCross.Core.ViewModels.MvxBundle. Values are stored as invariant text and turned
// back into the property types on reading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using MvvmCross.Platform.ExtensionMethods;

namespace MvvmCross.Core.ViewModels
{
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle()
            : this(null)
        {
        }

        public MvxBundle(IDictionary<string, string> data)
        {
            // The given dictionary is copied, so later writes do not reach the caller's
            // dictionary. MvvmCross's MvxBundle keeps the dictionary it is given as Data.
            Data = data == null ? new Dictionary<string, string>() : new Dictionary<string, string>(data);
        }

        public IDictionary<string, string> Data { get; }

        public void Write(object toStore)
        {
            if (toStore == null)
            {
                return;
            }

            var type = toStore.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    Data[property.Name] = AsText(property.GetValue(toStore));
                }
            }

            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Data[field.Name] = AsText(field.GetValue(toStore));
            }
        }

        public object Read(Type type)
        {
            var result = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanWrite && Data.TryGetValue(property.Name, out var text))
                {
                    property.SetValue(result, property.PropertyType.MakeSafeValueCore(text));
                }
            }

            return result;
        }

        public T Read<T>()
            where T : new()
        {
            return (T)Read(typeof(T));
        }

        private static string AsText(object value)
        {
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
