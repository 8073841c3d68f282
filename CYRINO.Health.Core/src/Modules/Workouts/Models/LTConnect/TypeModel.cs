/*
 * Serializable pairing of a System.Type with an optional parameter object, both settable after
 * construction.
 */
using System;
using CYRINO.Health.Core.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class TypeModel : SerializableModel
    {
        public TypeModel(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }

        public object Parameter { get; set; }
    }
}
