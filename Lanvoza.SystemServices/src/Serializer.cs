/*
 * Converts objects to and from XML text with XmlSerializer; a null object, or null or empty text,
 * maps to null in either direction.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Turns an object into XML text and back with XmlSerializer (site settings are kept this way
    /// in Lanvoza_SiteSettings.SettingsXml).
    /// </summary>
    public static class Serializer
    {
        public static string ConvertToString(object objectToConvert)
        {
            if (objectToConvert == null)
            {
                return null;
            }
            // Built from the runtime type, so a derived object is written under its own root
            // element, and reading it back needs that same type.
            XmlSerializer serializer = new XmlSerializer(objectToConvert.GetType());
            // StringWriter reports UTF-16 as its encoding, so the XML declaration names that
            // encoding even though the result is only a .NET string.
            using (StringWriter writer = new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
            {
                serializer.Serialize(writer, objectToConvert);
                return writer.ToString();
            }
        }

        public static object ConvertToObject(string xml, Type objectType)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            XmlSerializer serializer = new XmlSerializer(objectType);
            using (StringReader reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }

        public static object ConvertToObject(XmlNode node, Type objectType)
        {
            if (node == null)
            {
                return null;
            }
            // OuterXml includes the node's own element, so that element must be the root element
            // the target type expects.
            return ConvertToObject(node.OuterXml, objectType);
        }
    }
}
