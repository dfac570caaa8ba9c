/*
 * Holds one account (user, group or computer) with its name, SID, domain, caption and a
 * per-application map of allow/deny rights, and converts it to and from XML. Both constructors
 * first fill the map with a zero-rights entry for every key of SecurityPermissions.ApplicationMap;
 * the node constructor then replaces entries from its child elements. ToXml picks the element name
 * from the account type and writes one child per map entry. The node constructor, however, takes
 * the type from its caller, not from the element name.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Seagull.Security
{
    public class UserRightElement
    {
        #region Private fields
        private AccountType _type;
        private string _name = string.Empty;
        private string _domain = string.Empty;
        private string _sid = string.Empty;
        private string _caption = string.Empty;

        /// <summary>
        /// Keyed by application. Callers change entries through the Application property; for
        /// example, DynamicPermissionSupport rewrites Allow and Deny in place.
        /// </summary>
        private Dictionary<SecurityApplication, ApplicationRightElement> _applicationRights =
            new Dictionary<SecurityApplication, ApplicationRightElement>();
        #endregion

        #region Constructors
        public UserRightElement()
        {
            InitializeApplicationRights();
        }

        /// <summary>
        /// Traverse the ApplicationMap so that none of the user account's 
        /// ApplicationRightElements will be null.
        /// </summary>
        private void InitializeApplicationRights()
        {
            ApplicationRightElement appRightElement;

            foreach(SecurityApplication application in SecurityPermissions.ApplicationMap.Keys)
            {
                appRightElement = new ApplicationRightElement();
                appRightElement.Application = application;
                // Add cannot collide: the map is empty when this runs (once per constructor), and
                // ApplicationMap's keys are distinct.
                this._applicationRights.Add(application, appRightElement);
            }
        }

        public UserRightElement(XmlNode elementNode, AccountType type)
        {
            // Name and SID are required. Domain and Caption are optional and stay empty when
            // absent.
            this._name = elementNode.Attributes["Name"].Value;
            this._sid = elementNode.Attributes["SID"].Value;
            this._type = type;

            XmlAttribute attribute = elementNode.Attributes["Domain"];
            if (attribute != null)
            {
                this._domain = attribute.Value;
            }

            attribute = elementNode.Attributes["Caption"];
            if (attribute != null)
            {
                this._caption = attribute.Value;
            }

            // Runs before the children are read, so an application with no child element still has
            // a zero-rights entry.
            InitializeApplicationRights();

            if(elementNode.HasChildNodes)
            {
                SecurityApplication application;
                foreach(XmlNode applicationRightNode in elementNode.ChildNodes)
                {
                    // Every child must have an Application attribute naming an enum member. Each
                    // child replaces that application's default entry. If an application appears
                    // twice, the last child wins; an application not in ApplicationMap is added as
                    // a new entry.
                    application = (SecurityApplication)Enum.Parse(typeof(SecurityApplication), applicationRightNode.Attributes["Application"].Value);
                    this._applicationRights[application] = new ApplicationRightElement(applicationRightNode);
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

        public string Domain
        {
            get
            {
                // Null is reported as empty, so a caller can set null but never reads null back.
                if(this._domain == null)
                {
                    return string.Empty;
                }
                
                return this._domain;
            }
            set
            {
                this._domain = value;
            }
        }

        public string SID
        {
            get
            {
                return this._sid;
            }
            set
            {
                this._sid = value;
            }
        }

        public string Caption
        {
            get
            {
                return this._caption;
            }
            set
            {
                this._caption = value;
            }
        }

        public AccountType AccountType
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        /// <summary>
        /// Returns the map itself, not a copy, so changes made through it appear in ToXml.
        /// </summary>
        public Dictionary<SecurityApplication, ApplicationRightElement> Application
        {
            get
            {
                return this._applicationRights;
            }
        }
        #endregion

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = null;
            // The element name comes from the account type, and the constructor's caller must map
            // that name back to the same AccountType.
            switch(this._type)
	        {
		        case AccountType.Group:
                    element = doc.CreateElement("Group");
                    break;
		        case AccountType.User:
                    element = doc.CreateElement("User");
                    break;
                case AccountType.Computer:
                    element = doc.CreateElement("Computer");
                    break;
	        }

            element.SetAttribute("Name", this._name);
            element.SetAttribute("SID", this._sid);
            if(Domain != null) element.SetAttribute("Domain", this._domain);
            if (Caption != null) element.SetAttribute("Caption", this._caption);

            // Every entry is written, including default entries whose masks are both 00000000.
            foreach (ApplicationRightElement applicationRightElement in this._applicationRights.Values)
            {
                element.AppendChild(applicationRightElement.ToXml(doc));
            }

            return element;
        }
    }
}
