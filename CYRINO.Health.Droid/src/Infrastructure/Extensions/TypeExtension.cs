/*
 * Reports whether a type implements an interface using GetInterfaces, which also lists inherited
 * interfaces; a class type argument always gives false.
 */
using System;
using System.Linq;

namespace CYRINO.Health.Droid.Infrastructure.Extensions
{
    public static class TypeExtension
    {
        public static bool Implements<TInterface>(this Type type)
        {
            var interfaceType = typeof(TInterface);
            var implementedInterfaces = type.GetInterfaces();
            return implementedInterfaces.Contains(interfaceType);
        }
    }
}
