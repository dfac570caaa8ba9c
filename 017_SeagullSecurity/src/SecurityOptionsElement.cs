/*
 * Holds the AllowLoginOverride security option and converts it to and from a SecurityOptions XML
 * element.
 */
using System;
using System.Xml;

namespace Seagull.Security
{
    public class SecurityOptionsElement
    {
        #region Private fields
        private bool _allowLoginOverride;
        #endregion

        #region Constructors
        public SecurityOptionsElement()
        {
        }

        public SecurityOptionsElement(XmlNode elementNode)
        {
            // Exact, case-sensitive match: only "True" sets the flag, so "true" reads as false.
            // ToXml writes bool.ToString ("True" or "False"), which reads back unchanged. A
            // missing attribute throws.
            this._allowLoginOverride = elementNode.Attributes["AllowLoginOverride"].Value.Equals("True");
        }
        #endregion



        #region Public Properties
        public bool AllowLoginOverride
        {
            get
            {
                return this._allowLoginOverride;
            }
            set
            {
                this._allowLoginOverride = value;
            }
        }
        #endregion

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("SecurityOptions");

            element.SetAttribute("AllowLoginOverride", _allowLoginOverride.ToString());

            return element;
        }
    }
}
