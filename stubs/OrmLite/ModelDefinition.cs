// Stand-in for ServiceStack.OrmLite's model metadata: tables and columns read from a class and its attributes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ServiceStack.DataAnnotations;

namespace ServiceStack.OrmLite
{
    /// <summary>One column: a public read/write property of a simple type.</summary>
    public sealed class FieldDefinition
    {
        public PropertyInfo Property { get; internal set; }
        public string Name { get; internal set; }
        public Type FieldType { get; internal set; }
        public bool IsPrimaryKey { get; internal set; }
        public bool AutoIncrement { get; internal set; }
        public bool IsNullable { get; internal set; }
        public int? StringLength { get; internal set; }
        public Type References { get; internal set; }
        public bool IsIndexed { get; internal set; }
        public bool IsUniqueIndex { get; internal set; }

        public object GetValue(object instance) => Property.GetValue(instance, null);

        public void SetValue(object instance, object value) => Property.SetValue(instance, value, null);
    }

    /// <summary>A table: the class's [Alias] or name, and its columns in declaration order.</summary>
    public sealed class ModelDefinition
    {
        private static readonly ConcurrentDictionary<Type, ModelDefinition> Cache = new ConcurrentDictionary<Type, ModelDefinition>();

        public Type ModelType { get; private set; }
        public string Name { get; private set; }
        public List<FieldDefinition> Fields { get; private set; }
        public FieldDefinition PrimaryKey { get; private set; }

        public FieldDefinition GetField(string propertyName) => Fields.FirstOrDefault(f => f.Property.Name == propertyName);

        public static ModelDefinition For(Type type) => Cache.GetOrAdd(type, Build);

        private static ModelDefinition Build(Type type)
        {
            var model = new ModelDefinition
            {
                ModelType = type,
                Name = type.GetCustomAttribute<AliasAttribute>()?.Name ?? type.Name,
                Fields = new List<FieldDefinition>()
            };

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || !IsSimple(property.PropertyType))
                    continue;

                Type underlying = Nullable.GetUnderlyingType(property.PropertyType);
                model.Fields.Add(new FieldDefinition
                {
                    Property = property,
                    Name = property.GetCustomAttribute<AliasAttribute>()?.Name ?? property.Name,
                    FieldType = underlying ?? property.PropertyType,
                    IsPrimaryKey = property.IsDefined(typeof(PrimaryKeyAttribute), true),
                    AutoIncrement = property.IsDefined(typeof(AutoIncrementAttribute), true),
                    // Reference types and Nullable<T> may be NULL unless [Required]; other value types may not.
                    IsNullable = !property.IsDefined(typeof(RequiredAttribute), true) && (underlying != null || !property.PropertyType.IsValueType),
                    StringLength = property.GetCustomAttribute<StringLengthAttribute>()?.MaximumLength,
                    References = property.GetCustomAttribute<ReferencesAttribute>()?.Type,
                    IsIndexed = property.IsDefined(typeof(IndexAttribute), true),
                    IsUniqueIndex = property.GetCustomAttribute<IndexAttribute>()?.Unique ?? false
                });
            }

            // As OrmLite: the [PrimaryKey] column, else the one named Id, else the first.
            model.PrimaryKey = model.Fields.FirstOrDefault(f => f.IsPrimaryKey)
                               ?? model.Fields.FirstOrDefault(f => f.Property.Name == "Id")
                               ?? model.Fields.FirstOrDefault();
            if (model.PrimaryKey != null)
            {
                model.PrimaryKey.IsPrimaryKey = true;
                model.PrimaryKey.IsNullable = false;
            }

            return model;
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid);
        }
    }
}
