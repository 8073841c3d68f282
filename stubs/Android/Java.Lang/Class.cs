// Stands in for Java.Lang.Class and Java.Lang.ICharSequence.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        public Class(Type type) { Type = type; }
        public Type Type { get; }
        public string Name => Type.FullName;
        public static Class FromType(Type type) => new Class(type);
        /// <summary>
        /// Throws for every name, unlike Java, which returns a field that the class declares.
        /// </summary>
        public Reflect.Field GetDeclaredField(string name) => throw new NoSuchFieldException(name);
    }

    // Its chars, as the text's ToString() gives them.
    public interface ICharSequence : Android.Runtime.IJavaObject, IEnumerable<char>
    {
        int Length();
        IEnumerator<char> IEnumerable<char>.GetEnumerator() => ToString().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ToString().GetEnumerator();
    }
}
