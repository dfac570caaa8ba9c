/*
 * Holds one encryption key entry as raw attribute strings, read from an XML node or written back
 * to one. The attributes are read without parsing.
 */
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// EncryptionKey entry of the security document; the key material is Base64 text.
    /// </summary>
    public class EncryptionKeyElement
    {
        public EncryptionKeyElement()
        {
        }

        /// <summary>
        /// Each attribute that is missing leaves its property null.
        /// </summary>
        public EncryptionKeyElement(XmlNode elementNode)
        {
            Method = Attribute(elementNode, ElementAttribute.Method);
            CreationDate = Attribute(elementNode, ElementAttribute.CreationDate);
            Password = Attribute(elementNode, ElementAttribute.Password);
            KeyData = Attribute(elementNode, "KeyData");
        }

        /// <summary>
        /// Returns null rather than an empty string for a missing attribute, so an empty value and
        /// an absent one stay distinct after reading.
        /// </summary>
        static string Attribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes[name];
            return attribute == null ? null : attribute.Value;
        }

        public string Method { get; set; }

        public string CreationDate { get; set; }

        public string Password { get; set; }

        public string KeyData { get; set; }

        /// <summary>
        /// Null properties are written as empty attributes, so a read after a write gives "" where
        /// there had been null.
        /// </summary>
        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement(Element.EncryptionKey);
            element.SetAttribute(ElementAttribute.Method, Method ?? string.Empty);
            element.SetAttribute(ElementAttribute.CreationDate, CreationDate ?? string.Empty);
            element.SetAttribute(ElementAttribute.Password, Password ?? string.Empty);
            element.SetAttribute("KeyData", KeyData ?? string.Empty);
            return element;
        }
    }
}
