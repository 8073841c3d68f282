// Stands in for MvvmCross.Platform.Platform.IMvxJsonConverter: the JSON text serializer that the
// Json plugin registers.
using System;

namespace MvvmCross.Platform.Platform
{
    public interface IMvxJsonConverter
    {
        string SerializeObject(object toSerialise);

        T DeserializeObject<T>(string inputText);

        object DeserializeObject(Type type, string inputText);
    }
}
