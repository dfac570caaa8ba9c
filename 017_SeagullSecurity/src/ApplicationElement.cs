/*
 * Holds one security application's display name, numeric ID and an optional permission bit mask,
 * and converts it to and from an Application XML element. It is built either from a
 * SecurityApplication value or from a parsed node, and ToXml writes the same attribute names that
 * the node constructor reads.
 */
using System.Xml;

namespace Seagull.Security
{
    public class ApplicationElement
    {
        #region Private fields
        private string _name = string.Empty;
        private string _id = string.Empty;
        private uint _userDefinedPermissions;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">Security application</param>
        public ApplicationElement(SecurityApplication application)
        {
            // Name is the enum member name and ID is its integer value in decimal, so a member
            // whose value is 5 gets ID "5".
            this._name = application.ToString();
            this._id = ((int)application).ToString();
        }

        public ApplicationElement(XmlNode elementNode)
        {
            // Name and ID are required: when either is missing, the attribute lookup returns null
            // and reading Value throws.
            this._name = elementNode.Attributes["Name"].Value;
            this._id = elementNode.Attributes["ID"].Value;
            if(null != elementNode.Attributes["UserDefinedPermissions"])
            {
                string val = elementNode.Attributes["UserDefinedPermissions"].Value;
                try 
                {
                    // Decimal parse. Text that is not a valid uint, including negative numbers or
                    // values above 4294967295, leaves the mask at 0.
                    _userDefinedPermissions = uint.Parse(val);
                }catch
                {
                    // don't care, not set going to permissions FWIW
                }
            }
        }
        #endregion

        #region Public Properties
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public string ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public uint UserDefinedPermissions
        {
            get
            {
                return _userDefinedPermissions;
            }
            set
            {
                _userDefinedPermissions = value;
            }
        }
        #endregion

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("Application");
            
            element.SetAttribute("ID", this._id);
            element.SetAttribute("Name", this._name);
            // A zero mask is not written, so a mask of zero and an absent attribute read back the
            // same.
            if(_userDefinedPermissions != 0)
            {
                element.SetAttribute("UserDefinedPermissions", this._userDefinedPermissions.ToString());
            }
            return element;
        }
    }
}
