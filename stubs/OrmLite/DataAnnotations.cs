// Stand-in for ServiceStack.DataAnnotations: the attributes the Database plugin's models carry. The OrmLite
// stand-in (OrmLiteApi.cs, ModelDefinition.cs) reads them to name tables and columns and to write the DDL.
using System;

namespace ServiceStack.DataAnnotations
{
    /// <summary>Name of the table (on a class) or column (on a property) in the database.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class AliasAttribute : Attribute
    {
        public AliasAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }

    /// <summary>Maximum length of a text column; <see cref="MaxText"/> asks for unbounded text.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StringLengthAttribute : Attribute
    {
        public const int MaxText = int.MaxValue;
        public StringLengthAttribute(int maximumLength) { MaximumLength = maximumLength; }
        public int MaximumLength { get; set; }
    }

    /// <summary>The column is NOT NULL.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RequiredAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>The database numbers the column (IDENTITY, AUTO_INCREMENT, serial).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    /// <summary>Sequence name for databases that number rows through sequences; the three dialects here number
    /// auto-increment columns themselves, so it is kept for the model only.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SequenceAttribute : Attribute
    {
        public SequenceAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }

    /// <summary>Foreign key to the primary key of the table of <see cref="Type"/>.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReferencesAttribute : Attribute
    {
        public ReferencesAttribute(Type type) { Type = type; }
        public Type Type { get; set; }
    }

    /// <summary>An index on the column, unique when <see cref="Unique"/> is set.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IndexAttribute : Attribute
    {
        public bool Unique { get; set; }
    }
}
