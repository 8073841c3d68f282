// Stands in for the relationship metadata that SQLiteNetExtensions reads from its attributes: for each
// relationship property of an entity, the related type and the foreign key property joining the two.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions
{
    internal class Relationship
    {
        private static readonly ConcurrentDictionary<Type, Relationship[]> _byType = new ConcurrentDictionary<Type, Relationship[]>();

        public PropertyInfo Property { get; private set; }

        public RelationshipAttribute Attribute { get; private set; }

        /// <summary>
        /// The entity type at the other end; for a list, its item type.
        /// </summary>
        public Type RelatedType { get; private set; }

        public bool IsList { get; private set; }

        /// <summary>
        /// True when the foreign key sits on the related rows (one-to-many, or a one-to-one whose
        /// related type points back); else it sits on the owner.
        /// </summary>
        public bool Inverse { get; private set; }

        public PropertyInfo ForeignKey { get; private set; }

        public bool Has(CascadeOperation operation)
        {
            return (Attribute.CascadeOperations & operation) == operation;
        }

        /// <summary>
        /// The related objects held by the property of the element: the list's items or the single object.
        /// </summary>
        public IEnumerable<object> Items(object element)
        {
            var value = Property.GetValue(element);
            if (value == null)
            {
                return Enumerable.Empty<object>();
            }

            return IsList ? ((IEnumerable)value).Cast<object>() : new[] { value };
        }

        public static Relationship[] Of(Type type)
        {
            return _byType.GetOrAdd(type, Find);
        }

        public static object PrimaryKey(SQLiteConnection connection, object element)
        {
            return connection.GetMapping(element.GetType()).PK.GetValue(element);
        }

        private static Relationship[] Find(Type owner)
        {
            var relationships = new List<Relationship>();
            foreach (var property in owner.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = property.GetCustomAttribute<RelationshipAttribute>(true);
                if (attribute == null)
                {
                    continue;
                }

                var type = property.PropertyType;
                var isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
                var related = isList ? type.GetGenericArguments()[0] : type;
                var inverseKey = KeyPointingTo(related, owner, attribute.ForeignKey);
                var inverse = attribute is OneToManyAttribute || (attribute is OneToOneAttribute && inverseKey != null);

                relationships.Add(new Relationship
                {
                    Property = property,
                    Attribute = attribute,
                    RelatedType = related,
                    IsList = isList,
                    Inverse = inverse,
                    ForeignKey = inverse
                        ? inverseKey
                        : KeyPointingTo(owner, related, attribute.ForeignKey) ?? (attribute.ForeignKey == null ? null : owner.GetProperty(attribute.ForeignKey))
                });
            }

            return relationships.ToArray();
        }

        /// <summary>
        /// The property of type marked [ForeignKey(typeof(target))], with the given name if one is given.
        /// </summary>
        private static PropertyInfo KeyPointingTo(Type type, Type target, string name)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p =>
                (name == null || p.Name == name) && p.GetCustomAttribute<ForeignKeyAttribute>(true)?.ForeignType == target);
        }
    }
}
