/*
 * Carries a reported event between programs as XML, using one shared XmlSerializer. Deserialize
 * turns text back into an Event and gives null for null or empty input, while Serialize writes a
 * complete XML document with its declaration.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Seagull.BtSystem
{
    /// <summary>
    /// A printer or inventory event reported to the system database service, as XML.
    /// </summary>
    [Serializable]
    [XmlRoot("Event")]
    public class Event
    {
        /// <summary>
        /// Building an XmlSerializer for a type is costly the first time, so one instance is made
        /// when the class is first used and shared by both methods.
        /// </summary>
        private static readonly XmlSerializer m_serializer = new XmlSerializer(typeof(Event));

        public static Event Deserialize(string xml)
        {
            // Only empty input is treated as "no event"; text that is not valid XML for this type
            // makes Deserialize throw an InvalidOperationException.
            if (string.IsNullOrEmpty(xml))
                return null;
            using (StringReader reader = new StringReader(xml))
                return (Event)m_serializer.Deserialize(reader);
        }

        public static string Serialize(Event evt)
        {
            using (StringWriter writer = new StringWriter())
            {
                // StringWriter reports UTF-16 as its encoding, so the declaration written here
                // names utf-16 whatever encoding the text is later stored in.
                m_serializer.Serialize(writer, evt);
                return writer.ToString();
            }
        }

        /// <summary>
        /// XmlSerializer writes only public read-write members, so each value needs both accessors
        /// to survive a round trip; Computer becomes a nested element.
        /// </summary>
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
        public int AppVersionId { get; set; }
        public int AppVersionMajor { get; set; }
        public int AppVersionMinor { get; set; }
        public int AppVersionBuild { get; set; }
        public int AppInstancePid { get; set; }
        public Guid AppInstanceGuid { get; set; }
        public string Severity { get; set; }
        public string Category { get; set; }
        public EventComputer Computer { get; set; }
    }
}
