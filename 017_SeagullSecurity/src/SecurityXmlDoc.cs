/*
 * Holds the security policy in typed parts and converts it to and from XML text. Load parses the
 * text with XmlDocument and hands each known child of the Security root to the element class for
 * its part. ToXml builds a new XmlDocument from the same parts in a fixed order and returns it as
 * indented text. The logging and signature maps are filled at construction from
 * SecurityPermissions.ApplicationMap, so entries missing from the text keep their defaults.
 * Accounts are added and removed through one key rule, UserRightKey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// The security policy document: whether security is on, where it is stored, the options, the
    /// applications, each account's rights, and the logging, electronic signature and encryption
    /// settings. Every application in SecurityPermissions.ApplicationMap has a logging and a
    /// signature entry.
    /// </summary>
    public class SecurityXmlDoc
    {
        SecurityElement _security = new SecurityElement();
        SecurityStorageElement _storage = new SecurityStorageElement();
        SecurityOptionsElement _options = new SecurityOptionsElement();
        /// <summary>
        /// Keyed by the enum value parsed from each application entry's ID.
        /// </summary>
        Dictionary<SecurityApplication, ApplicationElement> _applications = new Dictionary<SecurityApplication, ApplicationElement>();
        /// <summary>
        /// Keys are compared ignoring case, so two accounts whose SIDs or names differ only in case
        /// share one entry.
        /// </summary>
        Dictionary<string, UserRightElement> _userRights = new Dictionary<string, UserRightElement>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Each instance gets its own default map from NewActionMap.
        /// </summary>
        Dictionary<SecurityApplication, ApplicationLoggingElement> _logging = NewActionMap();
        Dictionary<SecurityApplication, ApplicationLoggingElement> _signatures = NewActionMap();
        List<EncryptionKeyElement> _encryptionKeys = new List<EncryptionKeyElement>();
        bool _encryptWhenSaving;

        static Dictionary<SecurityApplication, ApplicationLoggingElement> NewActionMap()
        {
            Dictionary<SecurityApplication, ApplicationLoggingElement> map = new Dictionary<SecurityApplication, ApplicationLoggingElement>();

            // Makes one default entry for each application known to ApplicationMap. Load replaces
            // the entries that it finds in the text.
            foreach (SecurityApplication application in SecurityPermissions.ApplicationMap.Keys)
                map[application] = new ApplicationLoggingElement(application);

            return map;
        }

        public SecurityElement Security
        {
            get { return _security; }
        }

        public SecurityStorageElement SecurityStorage
        {
            get { return _storage; }
        }

        public SecurityOptionsElement SecurityOptions
        {
            get { return _options; }
        }

        public Dictionary<SecurityApplication, ApplicationElement> Applications
        {
            get { return _applications; }
        }

        /// <summary>
        /// Accounts keyed by SID, or by name for an account without one.
        /// </summary>
        public Dictionary<string, UserRightElement> UserRights
        {
            get { return _userRights; }
        }

        public Dictionary<SecurityApplication, ApplicationLoggingElement> Logging
        {
            get { return _logging; }
        }

        public Dictionary<SecurityApplication, ApplicationLoggingElement> DigitalSignatures
        {
            get { return _signatures; }
        }

        public List<EncryptionKeyElement> EncryptionKeys
        {
            get { return _encryptionKeys; }
        }

        public bool EncryptWhenSaving
        {
            get { return _encryptWhenSaving; }
            set { _encryptWhenSaving = value; }
        }

        public void AddUserRight(UserRightElement account)
        {
            // A second account with the same key replaces the first.
            _userRights[UserRightKey(account)] = account;
        }

        public void RemoveUserRight(UserRightElement account)
        {
            // Removal goes by key, so any account object with the same SID, or the same name when
            // the SID is empty, removes the stored entry.
            _userRights.Remove(UserRightKey(account));
        }

        static string UserRightKey(UserRightElement account)
        {
            // A null or empty SID falls back to the name.
            return string.IsNullOrEmpty(account.SID) ? account.Name : account.SID;
        }

        /// <summary>
        /// Reads the document from XML text; false when the root is not a Security element.
        /// Malformed XML throws.
        /// </summary>
        public bool Load(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // Malformed text throws here, before any field has changed.
            doc.LoadXml(xml);

            XmlElement root = doc.DocumentElement;
            // The root name is compared with case sensitivity.
            if (root == null || root.Name != Element.Security)
                return false;

            // GetAttribute returns an empty string for a missing attribute, so an absent Enabled
            // attribute reads as false.
            _security.SecurityEnabled = root.GetAttribute(ElementAttribute.Enabled) == ElementAttributeOption.True;

            // Nothing is cleared first. Loading into a used instance keeps entries whose keys the
            // text does not contain.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;

                // Element names that no case matches are skipped.
                switch (node.Name)
                {
                    case Element.SecurityStorage:
                        // Missing attributes give empty strings, not null.
                        _storage.Method = ((XmlElement)node).GetAttribute(ElementAttribute.Method);
                        _storage.File = ((XmlElement)node).GetAttribute(ElementAttribute.File);
                        break;
                    case Element.SecurityOptions:
                        // Replaces the whole options object.
                        _options = new SecurityOptionsElement(node);
                        break;
                    case Element.Applications:
                        foreach (XmlNode child in node.SelectNodes(Element.Application))
                        {
                            ApplicationElement application = new ApplicationElement(child);
                            // int.Parse throws when the ID is not decimal integer text. A later
                            // entry with the same ID replaces the earlier one.
                            _applications[(SecurityApplication)int.Parse(application.ID)] = application;
                        }
                        break;
                    case Element.UserRights:
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            if (child.NodeType != XmlNodeType.Element)
                                continue;

                            // The child element's name must exactly match an AccountType member,
                            // or Enum.Parse throws.
                            AccountType type = (AccountType)Enum.Parse(typeof(AccountType), child.Name);
                            AddUserRight(new UserRightElement(child, type));
                        }
                        break;
                    case Element.Logging:
                        // Entries in the text replace the defaults for their applications.
                        ReadActions(node, Element.ApplicationLogging, _logging);
                        break;
                    case Element.DigitalSignatures:
                        ReadActions(node, Element.ApplicationSignature, _signatures);
                        break;
                    case Element.Encryption:
                        _encryptWhenSaving = ((XmlElement)node).GetAttribute(ElementAttribute.EncryptWhenSaving) == ElementAttributeOption.True;
                        // Keys are appended to any already held.
                        foreach (XmlNode child in node.SelectNodes(Element.EncryptionKey))
                            _encryptionKeys.Add(new EncryptionKeyElement(child));
                        break;
                }
            }

            return true;
        }

        static void ReadActions(XmlNode node, string childName, Dictionary<SecurityApplication, ApplicationLoggingElement> map)
        {
            foreach (XmlNode child in node.SelectNodes(childName))
            {
                ApplicationLoggingElement element = new ApplicationLoggingElement(child);
                // A later entry for the same application wins. Applications outside ApplicationMap
                // are added as well.
                map[element.Application] = element;
            }
        }

        /// <summary>
        /// Writes the document as XML text that Load reads back.
        /// </summary>
        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(Element.Security);
            // Writes the same option strings that Load compares against.
            root.SetAttribute(ElementAttribute.Enabled, _security.SecurityEnabled ? ElementAttributeOption.True : ElementAttributeOption.False);
            doc.AppendChild(root);

            XmlElement storage = doc.CreateElement(Element.SecurityStorage);
            // Null becomes empty text, so Method and File come back as "" after a round trip.
            storage.SetAttribute(ElementAttribute.Method, _storage.Method ?? string.Empty);
            storage.SetAttribute(ElementAttribute.File, _storage.File ?? string.Empty);
            root.AppendChild(storage);

            root.AppendChild(_options.ToXml(doc));

            XmlElement applications = doc.CreateElement(Element.Applications);
            foreach (ApplicationElement application in _applications.Values)
                applications.AppendChild(application.ToXml(doc));
            root.AppendChild(applications);

            XmlElement userRights = doc.CreateElement(Element.UserRights);
            foreach (UserRightElement account in _userRights.Values)
                userRights.AppendChild(account.ToXml(doc));
            root.AppendChild(userRights);

            XmlElement logging = doc.CreateElement(Element.Logging);
            foreach (ApplicationLoggingElement element in _logging.Values)
                logging.AppendChild(element.ToXml(doc));
            root.AppendChild(logging);

            XmlElement signatures = doc.CreateElement(Element.DigitalSignatures);
            foreach (ApplicationLoggingElement element in _signatures.Values)
            {
                // Signature entries are built here with Application and Actions attributes, while
                // logging entries write themselves. Load reads both kinds through the
                // ApplicationLoggingElement constructor.
                XmlElement signature = doc.CreateElement(Element.ApplicationSignature);
                signature.SetAttribute(ElementAttribute.Application, ((int)element.Application).ToString());
                signature.SetAttribute(ElementAttribute.Actions, element.Actions.ToString(ElementAttributeFormat.RightsFormat));
                signatures.AppendChild(signature);
            }
            root.AppendChild(signatures);

            XmlElement encryption = doc.CreateElement(Element.Encryption);
            encryption.SetAttribute(ElementAttribute.EncryptWhenSaving, _encryptWhenSaving ? ElementAttributeOption.True : ElementAttributeOption.False);
            foreach (EncryptionKeyElement key in _encryptionKeys)
                encryption.AppendChild(key.ToXml(doc));
            root.AppendChild(encryption);

            using (StringWriter writer = new StringWriter())
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(writer) { Formatting = Formatting.Indented };
                doc.WriteTo(xmlWriter);
                // Flushes the writer's buffered output into the StringWriter before ToString reads
                // it.
                xmlWriter.Flush();
                return writer.ToString();
            }
        }
    }
}
