/*
 * Attaches a display name to enum fields and reads it back from WorkoutFilter values by
 * reflection, together with the serialized name from EnumMemberAttribute. Both extension methods
 * find the enum field named by the value's ToString and fall back to that string when the
 * attribute is absent.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumNameAttribute : Attribute
    {
        /// <summary>
        /// Shared instance with an empty display name, the same value the parameterless constructor
        /// produces.
        /// </summary>
        public static readonly EnumNameAttribute Default = new EnumNameAttribute();
        public virtual string DisplayName
        {
            get { return this.DisplayNameValue; }
        }

        protected string DisplayNameValue { get; set; }

        public EnumNameAttribute()
             : this(string.Empty)
        {
        }

        public EnumNameAttribute(string displayName)
        {
            this.DisplayNameValue = displayName;
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            var other = obj as EnumNameAttribute;

            return (other != null) && other.DisplayName == this.DisplayName;
        }

        public override int GetHashCode()
        {
            // Hashes the same DisplayName that Equals compares, so equal attributes hash alike; a
            // null display name given to the constructor makes this throw.
            return this.DisplayName.GetHashCode();
        }
    }

    public static class FilterExtensions
    {
        public static string GetMember(this WorkoutFilter source)
        {
            var type = source.GetType();
            // Only named members have a field: (WorkoutFilter)42 turns into "42", GetField returns
            // null, and the next line throws.
            var fi = type.GetField(source.ToString());
            var attributes = (EnumMemberAttribute[])fi.GetCustomAttributes(typeof(EnumMemberAttribute), false);

            return (attributes.Length > 0) ? attributes[0].Value : source.ToString();

        }

        public static string GetName(this WorkoutFilter source)
        {
            var type = source.GetType();
            var fi = type.GetField(source.ToString());
            var attributes = (EnumNameAttribute[])fi.GetCustomAttributes(typeof(EnumNameAttribute), false);

            return (attributes.Length > 0) ? attributes[0].DisplayName : source.ToString();
        }
    }
}
