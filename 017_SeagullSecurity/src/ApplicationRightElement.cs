/*
 * Holds one application's allow and deny permission bit masks for an account, and converts them to
 * and from an ApplicationRights XML element. ToXml writes the masks as hex, which the node
 * constructor parses back.
 */
using System;
using System.Xml;

namespace Seagull.Security
{
    public class ApplicationRightElement
    {
        #region Private fields
        private SecurityApplication _application;
        private uint _allow;
        private uint _deny;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves Application at the enum's default value and both masks at 0.
        /// </summary>
        public ApplicationRightElement()
        {
        }

        public ApplicationRightElement(XmlNode elementNode)
        {
            // All three attributes are required. The application is matched by enum member name.
            // The masks must be plain hex digits with no 0x prefix, which is the form ToXml
            // writes.
            this._application = (SecurityApplication)Enum.Parse(typeof(SecurityApplication), elementNode.Attributes["Application"].Value);
            this._allow = uint.Parse(elementNode.Attributes["Allow"].Value, System.Globalization.NumberStyles.AllowHexSpecifier);
            this._deny = uint.Parse(elementNode.Attributes["Deny"].Value, System.Globalization.NumberStyles.AllowHexSpecifier);
        }
        #endregion

        #region Public Properties
        public SecurityApplication Application
        {
            get
            {
                return this._application;
            }
            set
            {
                this._application = value;
            }
        }

        public uint Allow
        {
            get
            {
                return this._allow;
            }
            set
            {
                this._allow = value;
            }
        }

        public uint Deny
        {
            get
            {
                return this._deny;
            }
            set
            {
                this._deny = value;
            }
        }
        #endregion

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("ApplicationRights");

            element.SetAttribute("Application", this._application.ToString());
            // X8 gives eight uppercase hex digits; for example, 10 becomes 0000000A.
            element.SetAttribute("Allow", this._allow.ToString("X8"));
            element.SetAttribute("Deny", this._deny.ToString("X8"));
            
            return element;
        }
    }
}
