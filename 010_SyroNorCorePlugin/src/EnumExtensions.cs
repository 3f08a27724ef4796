using System;
using System.ComponentModel;
using System.Reflection;

namespace SyroNor.Core.Plugin
{
    /// <summary>
    /// Reads the (localized) description an enum value carries.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The description of the value's member; the value's name when it has none or is not a
        /// single member.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            if (value == null)
            {
                return String.Empty;
            }

            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (Equals(field.GetValue(null), value))
                {
                    var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                    if (attribute != null && !String.IsNullOrEmpty(attribute.Description))
                    {
                        return attribute.Description;
                    }
                }
            }

            return value.ToString();
        }
    }
}
