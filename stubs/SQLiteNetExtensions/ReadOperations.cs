// Stands in for the reading extension methods of SQLiteNetExtensions (SQLiteNetExtensions.Extensions):
// rows are read through sqlite-net, then their relationship properties are filled through the foreign keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions
{
    public static class ReadOperations
    {
        /// <summary>
        /// Like sqlite-net's Get, throws when no row has the key.
        /// </summary>
        public static T GetWithChildren<T>(this SQLiteConnection connection, object primaryKey, bool recursive = false) where T : new()
        {
            var element = connection.Get<T>(primaryKey);
            LoadAll(connection, element, false, recursive, Loaded(connection, element));
            return element;
        }

        /// <summary>
        /// Like sqlite-net's Find, gives null when no row has the key.
        /// </summary>
        public static T FindWithChildren<T>(this SQLiteConnection connection, object primaryKey, bool recursive = false) where T : new()
        {
            var element = connection.Find<T>(primaryKey);
            if (element != null)
            {
                LoadAll(connection, element, false, recursive, Loaded(connection, element));
            }

            return element;
        }

        public static List<T> GetAllWithChildren<T>(this SQLiteConnection connection, Expression<Func<T, bool>> filter = null, bool recursive = false) where T : new()
        {
            var query = connection.Table<T>();
            if (filter != null)
            {
                query = query.Where(filter);
            }

            var elements = query.ToList();
            foreach (var element in elements)
            {
                LoadAll(connection, element, false, recursive, Loaded(connection, element));
            }

            return elements;
        }

        /// <summary>
        /// Fills the one relationship property the expression names; a property that is no relationship
        /// is left alone.
        /// </summary>
        public static void GetChild<T>(this SQLiteConnection connection, T element, Expression<Func<T, object>> property, bool recursive = false)
        {
            var body = property.Body is UnaryExpression convert ? convert.Operand : property.Body;
            var name = ((MemberExpression)body).Member.Name;
            foreach (var relationship in Relationship.Of(typeof(T)).Where(r => r.Property.Name == name))
            {
                Load(connection, element, relationship, recursive, Loaded(connection, element));
            }
        }

        /// <summary>
        /// The objects read by one call, by type and primary key, so that a relationship leading back to
        /// one of them gets that object and reading stops there.
        /// </summary>
        private static Dictionary<(Type, object), object> Loaded(SQLiteConnection connection, object root)
        {
            return new Dictionary<(Type, object), object> { { (root.GetType(), Relationship.PrimaryKey(connection, root)), root } };
        }

        /// <summary>
        /// The first level fills every relationship; deeper levels, reached only when recursive, fill those
        /// that cascade reads.
        /// </summary>
        private static void LoadAll(SQLiteConnection connection, object element, bool onlyCascaded, bool recursive, Dictionary<(Type, object), object> loaded)
        {
            foreach (var relationship in Relationship.Of(element.GetType()))
            {
                if (!onlyCascaded || relationship.Has(CascadeOperation.CascadeRead))
                {
                    Load(connection, element, relationship, recursive, loaded);
                }
            }
        }

        private static void Load(SQLiteConnection connection, object element, Relationship relationship, bool recursive, Dictionary<(Type, object), object> loaded)
        {
            var mapping = connection.GetMapping(relationship.RelatedType);
            List<object> rows;
            if (relationship.Inverse)
            {
                var column = mapping.FindColumnWithPropertyName(relationship.ForeignKey.Name).Name;
                rows = connection.Query(mapping, $"select * from \"{mapping.TableName}\" where \"{column}\" = ?", Relationship.PrimaryKey(connection, element));
            }
            else
            {
                var key = relationship.ForeignKey.GetValue(element);
                var row = key == null ? null : connection.Find(key, mapping);
                rows = row == null ? new List<object>() : new List<object> { row };
            }

            for (var i = 0; i < rows.Count; i++)
            {
                var id = (relationship.RelatedType, mapping.PK.GetValue(rows[i]));
                if (loaded.TryGetValue(id, out var known))
                {
                    rows[i] = known;
                    continue;
                }

                loaded[id] = rows[i];
                if (recursive)
                {
                    LoadAll(connection, rows[i], true, true, loaded);
                }
            }

            if (relationship.IsList)
            {
                var list = (IList)Activator.CreateInstance(relationship.Property.PropertyType);
                rows.ForEach(row => list.Add(row));
                relationship.Property.SetValue(element, list);
            }
            else
            {
                relationship.Property.SetValue(element, rows.FirstOrDefault());
            }
        }
    }
}
