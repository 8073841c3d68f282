// Stands in for MvvmCross.Core.ViewModels.IMvxBundle: string key/value data for parameters,
// presentation values and saved state.
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }

        /// <summary>
        /// Adds each public property and field of the object, as text under its name.
        /// </summary>
        void Write(object toStore);

        /// <summary>
        /// Builds an object of the type and fills its writable public properties from Data.
        /// </summary>
        object Read(Type type);

        T Read<T>()
            where T : new();
    }
}
