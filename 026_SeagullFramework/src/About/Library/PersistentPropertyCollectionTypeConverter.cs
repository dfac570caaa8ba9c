namespace Seagull.Framework.About.Library
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// Converts the values of a <see cref="PersistentPropertyCollection"/> to and from their XML
    /// text, by short type name (String, Boolean, Int32, Double, Single, Color, Point, Size),
    /// in the invariant culture.
    /// </summary>
    public class PersistentPropertyCollectionTypeConverter
    {
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>
        {
            { "String", typeof(string) },
            { "Boolean", typeof(bool) },
            { "Int32", typeof(int) },
            { "Double", typeof(double) },
            { "Single", typeof(float) },
            { "Color", typeof(Color) },
            { "Point", typeof(Point) },
            { "Size", typeof(Size) },
        };

        public bool CanConvertFrom(string typeName)
        {
            return typeName != null && _types.ContainsKey(typeName);
        }

        public bool CanConvertTo(object value)
        {
            return value != null && _types.ContainsKey(value.GetType().Name) && _types[value.GetType().Name] == value.GetType();
        }

        /// <summary>
        /// Returns the value, or null when the text does not convert.
        /// </summary>
        public object ConvertFromXmlString(string text, string typeName)
        {
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(_types[typeName]);
                return converter.ConvertFromString(null, CultureInfo.InvariantCulture, text);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string ConvertToXmlString(object value)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
            return converter.ConvertToString(null, CultureInfo.InvariantCulture, value);
        }
    }
}
