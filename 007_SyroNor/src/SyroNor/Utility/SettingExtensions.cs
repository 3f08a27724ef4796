using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace SyroNor.Utility
{
    /// <summary>
    /// Extension methods for plugin settings and formatting.
    /// </summary>
    public static class SettingExtensions
    {
        /// <summary>
        /// Gets a setting by key. Settings read back from the settings file are strings, so a
        /// value of another type than T is converted (bool, numbers, enums by name or number).
        /// </summary>
        /// <returns>The value, or defaultValue when the key is missing, null or cannot be converted.</returns>
        public static T GetSetting<T>(this IDictionary<string, object> settings, string key, T defaultValue = default(T))
        {
            object value;
            if (settings == null || key == null || !settings.TryGetValue(key, out value) || value == null)
                return defaultValue;

            if (value is T)
                return (T)value;

            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                string text = value as string;
                if (text != null)
                {
                    if (type.IsEnum)
                        return (T)Enum.Parse(type, text.Trim(), true);
                    if (type == typeof(TimeSpan))
                        return (T)(object)TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                    TypeConverter converter = TypeDescriptor.GetConverter(type);
                    if (converter.CanConvertFrom(typeof(string)))
                        return (T)converter.ConvertFromInvariantString(text.Trim());
                }

                if (type.IsEnum)
                    return (T)Enum.ToObject(type, value);
                return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException || ex is NotSupportedException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Formats the string with the arguments (invariant culture).
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Gives the text a setting value is stored as in the settings file, so that GetSetting
        /// reads it back (invariant culture; enums by name; null as an empty string).
        /// </summary>
        public static string ToSerializedString(this object value)
        {
            if (value == null)
                return string.Empty;
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !(value is Enum))
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }
}
