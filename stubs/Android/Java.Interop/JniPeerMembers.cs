// Stands in for Java.Interop.JniPeerMembers, the member lookup of generated bindings: with no Java VM the
// calls do nothing and give default values.
using System;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) { JniPeerTypeName = jniPeerTypeName; }
        public string JniPeerTypeName { get; }
    }
}
