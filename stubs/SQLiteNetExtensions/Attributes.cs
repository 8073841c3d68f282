// Stands in for the attributes of SQLiteNetExtensions (SQLiteNetExtensions.Attributes): they mark the
// foreign key columns and the relationship properties of sqlite-net entities. Relationship properties
// derive from sqlite-net's IgnoreAttribute, so they are never columns.
using System;
using SQLite;

namespace SQLiteNetExtensions.Attributes
{
    /// <summary>
    /// What a relationship passes on from its owner to the related objects.
    /// </summary>
    [Flags]
    public enum CascadeOperation
    {
        None = 0,
        CascadeRead = 1,
        CascadeInsert = 2,
        CascadeDelete = 4,
        All = CascadeRead | CascadeInsert | CascadeDelete
    }

    /// <summary>
    /// Marks a column that holds the primary key of a row of the given entity type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        public ForeignKeyAttribute(Type foreignType)
        {
            ForeignType = foreignType;
        }

        public Type ForeignType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public abstract class RelationshipAttribute : IgnoreAttribute
    {
        protected RelationshipAttribute(string foreignKey)
        {
            ForeignKey = foreignKey;
        }

        /// <summary>
        /// Name of the foreign key property; null finds it by its ForeignKey attribute.
        /// </summary>
        public string ForeignKey { get; private set; }

        public CascadeOperation CascadeOperations { get; set; }

        /// <summary>
        /// A read only relationship is loaded but never written: its foreign key is left as it is.
        /// </summary>
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// A list of the rows whose foreign key (named, or the one pointing to the owner) holds the
    /// owner's primary key.
    /// </summary>
    public class OneToManyAttribute : RelationshipAttribute
    {
        public OneToManyAttribute(string inverseForeignKey = null) : base(inverseForeignKey)
        {
        }
    }

    /// <summary>
    /// The row whose primary key the owner's foreign key (named, or the one pointing to its type) holds.
    /// </summary>
    public class ManyToOneAttribute : RelationshipAttribute
    {
        public ManyToOneAttribute(string foreignKey = null) : base(foreignKey)
        {
        }
    }

    /// <summary>
    /// One related row: joined by a foreign key on the related type that points back to the owner
    /// when there is one, else by the owner's own key column.
    /// </summary>
    public class OneToOneAttribute : RelationshipAttribute
    {
        public OneToOneAttribute(string foreignKey = null) : base(foreignKey)
        {
        }
    }
}
