/*
 * Holds the contact and case details of one support request and renders them as an indented UTF-8
 * XML document or as a plain-text summary. The constructor prefills the support number from a
 * machine-wide licensing registry key and the contact fields from the current user's key.
 * SaveContactInfoToRegistry writes only the four contact fields back, for the next instance to
 * restore.
 */
namespace SupportCollector {
    using System;
    using System.Text;
    using Microsoft.Win32;
    using System.Xml;
    using System.IO;

    internal class SupportCaseInfo
    {
        // members
        Type _supportCaseType;
        /// <summary>
        /// Defaults to High, the UrgencyLevel member with value 0, until Urgency is set.
        /// </summary>
        UrgencyLevel _level;

        /// <summary>
        /// The contact fields start empty, but RestoreContactInfoFromRegistry sets them to null
        /// when the key exists and a value is missing or is not a string.
        /// </summary>
        private string _companyName = string.Empty;
        private string _contactName = string.Empty;
        private string _contactPhone = string.Empty;
        private string _contactEmail = string.Empty;
        private string _supportNumber = string.Empty;

        // new Case
        private string _descriptionOfIssue = string.Empty;

        // existing case
        private string _ticketNumber = string.Empty;
        private string _technicianContact = string.Empty;

        // default construction
        public SupportCaseInfo()
        {
            // The two registry reads set different fields, so swapping them would not change the
            // result.
            SetSupportNumber();
            RestoreContactInfoFromRegistry();
        }

        /// <summary>
        /// _supportCaseType starts at 0, which is neither NewCase (1) nor Existing (2), so an
        /// instance whose CaseType was never set returns false here and is shown as an existing
        /// case.
        /// </summary>
        public bool IsNewCase
        {
            get { return _supportCaseType == Type.NewCase; }
        }

        // Properties
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        public string ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }

        public string ContactPhone
        {
            get { return _contactPhone; }
            set { _contactPhone = value; }
        }

        public string ContactEmail
        {
            get { return _contactEmail; }
            set { _contactEmail = value; }
        }

        public string SupportNumber
        {
            get { return _supportNumber; }
            set { _supportNumber = value; }
        }

        public Type CaseType
        {
            get { return _supportCaseType; }
            set { _supportCaseType = value; }
        }

        public string Description
        {
            get { return _descriptionOfIssue; }
            set { _descriptionOfIssue = value; }
        }

        public UrgencyLevel Urgency
        {
            get { return _level; }
            set { _level = value; }
        }

        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        }


        public string TechnicianContact
        {
            get { return _technicianContact; }
            set { _technicianContact = value; }
        }

        // Methods
        void SetSupportNumber()
        { 
         // OpenSubKey opens the key read-only under HKEY_LOCAL_MACHINE and returns null when it is
         // absent, which leaves _supportNumber as it was.
         using (RegistryKey licenseSubKey = Registry.LocalMachine.OpenSubKey("software\\BrivaTia\\BarTender\\Licensing"))
            {
                if (licenseSubKey != null)
                {
                    // The as cast yields null both when the value is missing and when it is stored
                    // as a non-string type, and either case falls through to TrialNumber.
                    string serialNumber = licenseSubKey.GetValue("SerialNumber") as string;
                    if (serialNumber != null)
                    {
                        _supportNumber = serialNumber;
                    }
                    else
                    {
                        serialNumber = licenseSubKey.GetValue("TrialNumber") as string;
                        if (serialNumber != null )
                        {
                            _supportNumber = serialNumber;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes into a MemoryStream and decodes the bytes, so the returned string starts with the
        /// XML declaration. Elements always appear in this fixed order, and TicketNumber and
        /// TechnicianContact are written even for a new case.
        /// </summary>
        public string ToXML()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true; //Sets the indentation property of the writer to true
            // Passing false suppresses the byte order mark, so the decoded string does not start
            // with U+FEFF.
            settings.Encoding = new UTF8Encoding(false);

            MemoryStream ms = new MemoryStream();

            using( XmlWriter xmlWriter = XmlWriter.Create(ms, settings) )
            {
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("SupportInformation");
                WriteElement(xmlWriter, "ContactCompany", _companyName );
                WriteElement(xmlWriter, "ContactFullName", _contactName );
                WriteElement(xmlWriter, "ContactPhone", _contactPhone);
                WriteElement(xmlWriter, "ContactEmail", _contactEmail );
                WriteElement(xmlWriter, "SupportNumber", _supportNumber);
                if (IsNewCase)
                {
                    WriteElement(xmlWriter, "CaseType", "NEW");
                }
                else
                {
                    WriteElement(xmlWriter, "CaseType", "EXISTING");
                }
                WriteElement(xmlWriter, "Description", _descriptionOfIssue );
                // An undefined UrgencyLevel value produces an empty element.
                WriteElement(xmlWriter, "UrgencyLevel", UrgencyLevelToString(_level));
                WriteElement(xmlWriter, "TicketNumber", _ticketNumber);
                WriteElement(xmlWriter, "TechnicianContact", _technicianContact);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
            }

            byte[] bytes = new byte[ms.Length];
            bytes = ms.ToArray();

            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// WriteString escapes characters such as &lt; and &amp;, so each value becomes text
        /// content and never becomes markup.
        /// </summary>
        private void WriteElement(XmlWriter xmlWriter, string elementName, string innerXML)
        {
            xmlWriter.WriteStartElement(elementName);
            xmlWriter.WriteString(innerXML); // Writes the Value
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Returns mixed-case names for the XML, while ToString uses upper case for the same
        /// levels; any value outside the three members gives an empty string.
        /// </summary>
        public string UrgencyLevelToString( UrgencyLevel level )
    {
        switch (level)
        {
            case UrgencyLevel.High:
                return "High";
            case UrgencyLevel.Medium:
                return "Medium";
            case UrgencyLevel.Low:
                return "Low";
            default:
                return string.Empty;
        }
    }

        /// <summary>
        /// Encodes the plain-text ToString form, not the XML; GetBytes emits no byte order mark.
        /// </summary>
        public byte[] ToUTF8()
        {
            return UTF8Encoding.UTF8.GetBytes(this.ToString());
        }

        /// <summary>
        /// A plain text representation of the information to be saved.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder saveStr = new StringBuilder();
            using ( StringWriter writer = new StringWriter( saveStr ))
            {
                writer.WriteLine("Company Name: " + _companyName);
                writer.WriteLine("Contact Name: " + _contactName);
                writer.WriteLine("Contact Phone: " + _contactPhone);
                writer.WriteLine("Contact Email: " + _contactEmail);
                writer.WriteLine("Support Number: " + _supportNumber);
                if (IsNewCase)
                {
                    writer.WriteLine("Ticket Status: NEW");
                    writer.Write("Urgency: ");
                    // An undefined _level writes nothing after "Urgency: " and no newline, so the
                    // Description text then continues on that same line.
                    switch (_level)
                    {
                        case UrgencyLevel.High:
                            writer.WriteLine("HIGH");
                            break;
                        case UrgencyLevel.Medium:
                            writer.WriteLine("MEDIUM");
                            break;
                        case UrgencyLevel.Low:
                            writer.WriteLine("LOW");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    writer.WriteLine("Ticket Status: EXISTING");
                    writer.WriteLine("Ticket Number: " + _ticketNumber);
                    writer.WriteLine("Technician Name: " + _technicianContact);
                }
                writer.WriteLine("Description: " + _descriptionOfIssue);
                writer.Flush();
            }

            return saveStr.ToString();
        }

        /// <summary>
        /// Reads from HKEY_CURRENT_USER, so each Windows user keeps separate contact details; a
        /// missing key leaves the fields unchanged.
        /// </summary>
        public void RestoreContactInfoFromRegistry()
        {
            try
            {
                using (RegistryKey supportRoot = Registry.CurrentUser.OpenSubKey("software\\BrivaTia\\Support\\Collector"))    
                {
                    if (supportRoot != null)
                    {
                        _companyName = supportRoot.GetValue("CompanyName") as string;
                        _contactName = supportRoot.GetValue("ContactName") as string;
                        _contactPhone = supportRoot.GetValue("ContactPhone") as string;
                        _contactEmail = supportRoot.GetValue("ContactEmail") as string;
                    }
                }
            }
            catch
            {  // Failures to read are ignored.
            }
        }

        public void SaveContactInfoToRegistry()
        {
            try
            {
                // CreateSubKey opens the key for writing and creates it if needed; any exception
                // is swallowed, so the caller gets no sign of failure.
                using (RegistryKey supportRoot = Registry.CurrentUser.CreateSubKey("software\\BrivaTia\\Support\\Collector"))
                {
                    if (supportRoot != null)
                    {
                        supportRoot.SetValue("CompanyName", _companyName);
                        supportRoot.SetValue("ContactName", _contactName);
                        supportRoot.SetValue("ContactPhone", _contactPhone);
                        supportRoot.SetValue("ContactEmail", _contactEmail);
                    }
                }
            }
            catch
            {  // Failures to save are ignored.
            }
        }

        public enum UrgencyLevel
        {
            High,
            Medium,
            Low,
        }

        /// <summary>
        /// Starts at 1, which leaves 0, the value of an unset field, outside both members.
        /// </summary>
        public enum Type
        {
            NewCase = 1,
            Existing,
        }
        
    }
}
