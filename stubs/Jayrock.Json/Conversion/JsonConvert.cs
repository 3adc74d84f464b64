// Stand-in for Jayrock (Jayrock.Json.Conversion.JsonConvert), the JSON library the QQ sign-in plug-in imports the
// service's answers with. Import parses the text with the served LitJson package and fills an instance of the asked
// type: object members are matched to public properties or fields by name, ignoring case; arrays fill arrays or
// lists; numbers, strings and booleans are converted to the member's type.
namespace Jayrock.Json.Conversion
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using LitJson;

    public static class JsonConvert
    {
        public static object Import(Type type, string text)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return ConvertValue(JsonMapper.ToObject(text), type);
        }

        private static object ConvertValue(JsonData data, Type type)
        {
            if (data == null)
            {
                return null;
            }
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                type = underlying;
            }
            if (data.IsObject)
            {
                return ConvertObject(data, type);
            }
            if (data.IsArray)
            {
                return ConvertArray(data, type);
            }
            object value = ScalarValue(data);
            if ((type == typeof(object)) || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return (value is string) ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value);
            }
            if (type == typeof(Guid))
            {
                return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static object ScalarValue(JsonData data)
        {
            if (data.IsString)
            {
                return (string)data;
            }
            if (data.IsBoolean)
            {
                return (bool)data;
            }
            if (data.IsInt)
            {
                return (int)data;
            }
            if (data.IsLong)
            {
                return (long)data;
            }
            return (double)data;
        }

        private static object ConvertObject(JsonData data, Type type)
        {
            // For a target of object this stub gives a Hashtable for objects, an object[] for
            // arrays and plain int, long or double values for numbers, where Jayrock gives
            // JsonObject, JsonArray and JsonNumber.
            if (typeof(IDictionary).IsAssignableFrom(type) || (type == typeof(object)))
            {
                Hashtable table = new Hashtable();
                foreach (string key in ((IDictionary)data).Keys)
                {
                    table[key] = ConvertValue(data[key], typeof(object));
                }
                return table;
            }
            object target = Activator.CreateInstance(type);
            foreach (string key in ((IDictionary)data).Keys)
            {
                PropertyInfo property = type.GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if ((property != null) && property.CanWrite)
                {
                    property.SetValue(target, ConvertValue(data[key], property.PropertyType), null);
                    continue;
                }
                FieldInfo field = type.GetField(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (field != null)
                {
                    field.SetValue(target, ConvertValue(data[key], field.FieldType));
                }
            }
            return target;
        }

        private static object ConvertArray(JsonData data, Type type)
        {
            Type elementType = typeof(object);
            if (type.IsArray)
            {
                elementType = type.GetElementType();
            }
            else if (type.IsGenericType)
            {
                elementType = type.GetGenericArguments()[0];
            }
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            for (int i = 0; i < data.Count; i++)
            {
                list.Add(ConvertValue(data[i], elementType));
            }
            if (type.IsArray || (type == typeof(object)))
            {
                Array array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (type.IsInterface)
            {
                return list;
            }
            IList result = (IList)Activator.CreateInstance(type);
            foreach (object item in list)
            {
                result.Add(item);
            }
            return result;
        }
    }
}
