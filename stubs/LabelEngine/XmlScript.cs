// Stand-in for the label print engine's XML script classes: commands, prints and their overrides, kept as XML through XmlSerializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Seagull.BarTender.Print
{
    public enum XMLSourceType { File, ScriptString }

    public enum MediaHandlingAction { btMHDriverSettings, btMHPageBreak, btMHPause, btMHWaitForLabelTakenSensor, btMHCut, btMHCutAndPause }
    public enum MediaHandlingOccurrence { btMHAtEndOfPrintJob, btMHAfterEveryPage, btMHAfterEveryRecord, btMHAfterIdenticalCopies, btMHAfterDataChange, btMHAfterNumberOfLabels }
    public enum MediaHandlingDataItemType { btMHDatabaseField, btMHNamedSubString, btMHNamedObject }

    [XmlRoot("XmlScript")]
    public class XmlScript
    {
        [XmlAttribute] public string Version { get; set; } = "1";
        [XmlElement("Command")] public XmlScriptCommand[] Commands { get; set; }

        /// <summary>Set by Deserialize when the text held elements or attributes that this engine does not know.</summary>
        [XmlIgnore] public bool HasUnsupportedElements { get; set; }

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(XmlScript));

        public static string Serialize(XmlScript script)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serialize(script, stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static void Serialize(XmlScript script, Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
                Serializer.Serialize(writer, script);
        }

        public static XmlScript Deserialize(string text)
        {
            return Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(text)), true);
        }

        /// <summary>Reads a script; with checkUnsupported, unknown content is noted in HasUnsupportedElements.</summary>
        public static XmlScript Deserialize(Stream stream, bool checkUnsupported)
        {
            bool unsupported = false;
            XmlDeserializationEvents events = new XmlDeserializationEvents
            {
                OnUnknownElement = (s, e) => unsupported = true,
                OnUnknownAttribute = (s, e) => unsupported = true
            };
            XmlScript script;
            using (XmlReader reader = XmlReader.Create(stream))
                script = (XmlScript)Serializer.Deserialize(reader, events);
            script.HasUnsupportedElements = checkUnsupported && unsupported;
            return script;
        }
    }

    public class XmlScriptCommand
    {
        [XmlAttribute] public int RepeatCount { get; set; } = 1;
        [XmlIgnore] public bool RepeatCountSpecified { get; set; }
        [XmlElement("Print")] public XmlScriptCommandPrint[] Prints { get; set; }
        // Commands of the engine that the print path of this stand-in does not run; kept as XML.
        [XmlAnyElement("FormatSetup")] public XmlElement[] FormatSetup { get; set; }
        [XmlAnyElement("ExportLabelToImage")] public XmlElement[] ExportLabelToImage { get; set; }
        [XmlAnyElement("DataServices")] public XmlElement[] DataServices { get; set; }
        [XmlAnyElement("ExportPageToImage")] public XmlElement[] ExportPageToImage { get; set; }
        [XmlAnyElement("ExportPrintPreviewToImage")] public XmlElement[] ExportPrintPreviewToImage { get; set; }
        [XmlAnyElement("Reprint")] public XmlElement[] Reprints { get; set; }
    }

    public class XmlScriptCommandPrint
    {
        public FormatType Format { get; set; }
        public PrintSetupFullType PrintSetup { get; set; }
        [XmlElement("NamedSubString")] public List<NamedSubStringType> NamedSubStrings { get; set; }
        [XmlElement("QueryPrompt")] public List<QueryPromptType> QueryPrompts { get; set; }
        public MediaHandlingType MediaHandling { get; set; }
    }

    public class FormatType
    {
        [XmlText] public string Value { get; set; }
        [XmlAttribute] public bool SaveAtEndOfJob { get; set; }
        [XmlIgnore] public bool SaveAtEndOfJobSpecified { get; set; }
    }

    public class PrintSetupFullType
    {
        public string Printer { get; set; }
        public string PaperTray { get; set; }
        public string IdenticalCopiesOfLabel { get; set; }
        public string NumberSerializedLabels { get; set; }
        public bool EnablePrompting { get; set; }
        [XmlIgnore] public bool EnablePromptingSpecified { get; set; }
        public bool UseDatabase { get; set; }
        [XmlIgnore] public bool UseDatabaseSpecified { get; set; }
        public string RecordRange { get; set; }
    }

    public class NamedSubStringType
    {
        public NamedSubStringType() { }
        public NamedSubStringType(string name, string value, string defaultValue) { Name = name; Value = value; DefaultValue = defaultValue; }
        [XmlAttribute] public string Name { get; set; }
        public string Value { get; set; }
        public string DefaultValue { get; set; }
    }

    public class QueryPromptType
    {
        public QueryPromptType() { }
        public QueryPromptType(string name, string value, string defaultReply) { Name = name; Value = value; DefaultReply = defaultReply; }
        [XmlAttribute] public string Name { get; set; }
        public string Value { get; set; }
        public string DefaultReply { get; set; }
    }

    public class MediaHandlingType
    {
        [XmlAttribute] public MediaHandlingAction Action { get; set; }
        [XmlIgnore] public bool ActionSpecified { get; set; }
        [XmlAttribute] public MediaHandlingOccurrence Occurrence { get; set; }
        [XmlIgnore] public bool OccurrenceSpecified { get; set; }
        [XmlAttribute] public MediaHandlingDataItemType DataItemType { get; set; }
        [XmlIgnore] public bool DataItemTypeSpecified { get; set; }
        [XmlAttribute] public string DataItemName { get; set; }
        [XmlAttribute] public int NumberLabels { get; set; }
        [XmlIgnore] public bool NumberLabelsSpecified { get; set; }
        [XmlAttribute] public bool IgnoreCase { get; set; }
        [XmlIgnore] public bool IgnoreCaseSpecified { get; set; }
    }
}
