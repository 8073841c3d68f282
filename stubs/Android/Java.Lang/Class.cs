// Stands in for Java.Lang.Class and Java.Lang.ICharSequence.
using System;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        public Class(Type type) { Type = type; }
        public Type Type { get; }
        public string Name => Type.FullName;
        public static Class FromType(Type type) => new Class(type);
        public Reflect.Field GetDeclaredField(string name) => throw new NoSuchFieldException(name);
    }

    public interface ICharSequence : Android.Runtime.IJavaObject
    {
        int Length();
    }
}
