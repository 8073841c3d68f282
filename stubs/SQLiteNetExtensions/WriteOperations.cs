// Stands in for the writing extension methods of SQLiteNetExtensions (SQLiteNetExtensions.Extensions):
// rows are written through sqlite-net, and the foreign keys are set from the relationship properties.
using System;
using System.Collections;
using System.Linq;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions
{
    public static class WriteOperations
    {
        public static void InsertAllWithChildren(this SQLiteConnection connection, IEnumerable elements, bool recursive = false)
        {
            connection.RunInTransaction(() =>
            {
                foreach (var element in elements)
                {
                    Write(connection, element, connection.Insert, true, recursive);
                }
            });
        }

        public static void InsertOrReplaceWithChildren(this SQLiteConnection connection, object element, bool recursive = false)
        {
            Write(connection, element, e => InsertOrReplace(connection, e), true, recursive);
        }

        public static void InsertOrReplaceAllWithChildren(this SQLiteConnection connection, IEnumerable elements, bool recursive = false)
        {
            connection.RunInTransaction(() =>
            {
                foreach (var element in elements)
                {
                    Write(connection, element, e => InsertOrReplace(connection, e), true, recursive);
                }
            });
        }

        /// <summary>
        /// Updates the row and the foreign keys of its relationships; related rows are updated, never inserted.
        /// </summary>
        public static void UpdateWithChildren(this SQLiteConnection connection, object element)
        {
            Write(connection, element, connection.Update, false, false);
        }

        /// <summary>
        /// Stores the element and sets the foreign keys between it and its related objects. With cascade,
        /// related objects whose relationship cascades inserts are stored the same way (their own relationships
        /// too when recursive); the others are updated so that they keep the new key. A missing related object
        /// of a many-to-one or one-to-one leaves the key as it is.
        /// </summary>
        private static void Write(SQLiteConnection connection, object element, Func<object, int> store, bool cascade, bool recursive)
        {
            var relationships = Relationship.Of(element.GetType()).Where(r => !r.Attribute.ReadOnly).ToArray();
            foreach (var relationship in relationships.Where(r => !r.Inverse))
            {
                foreach (var related in relationship.Items(element))
                {
                    if (cascade && relationship.Has(CascadeOperation.CascadeInsert))
                    {
                        WriteRelated(connection, related, store, recursive);
                    }

                    relationship.ForeignKey.SetValue(element, Relationship.PrimaryKey(connection, related));
                }
            }

            store(element);
            foreach (var relationship in relationships.Where(r => r.Inverse))
            {
                var key = Relationship.PrimaryKey(connection, element);
                foreach (var related in relationship.Items(element))
                {
                    relationship.ForeignKey.SetValue(related, key);
                    if (cascade && relationship.Has(CascadeOperation.CascadeInsert))
                    {
                        WriteRelated(connection, related, store, recursive);
                    }
                    else
                    {
                        connection.Update(related);
                    }
                }
            }
        }

        /// <summary>
        /// A new row of an auto-increment key (still 0) is inserted, so that it gets a key of its own
        /// instead of replacing row 0.
        /// </summary>
        private static int InsertOrReplace(SQLiteConnection connection, object element)
        {
            var mapping = connection.GetMapping(element.GetType());
            return mapping.HasAutoIncPK && Convert.ToInt64(mapping.PK.GetValue(element)) == 0
                ? connection.Insert(element)
                : connection.InsertOrReplace(element);
        }

        private static void WriteRelated(SQLiteConnection connection, object related, Func<object, int> store, bool recursive)
        {
            if (recursive)
            {
                Write(connection, related, store, true, true);
            }
            else
            {
                store(related);
            }
        }
    }
}
