// Stand-in for the label engine's COM automation interface (Application, Formats, Format, ...) and its one-engine wrapper BtApp, over the text label formats of LabelFormat.cs.
// A format that has Field: lines reads them from one text database; its file is the format's name with ".txt".
// The prompt form (ExportPromptToXML) holds one edit box per screen-data substring when the format prompts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using Seagull.BarTender;
using P = Seagull.BarTender.Print;

namespace BarTender
{
    /// <summary>
    /// Each call here works on a text label format in memory and on files on disk, and unlike the
    /// engine nothing reaches a printer or a prompt dialog.
    /// </summary>
    public enum BtPrintResult { btPrintResultSuccess, btPrintResultTimeout, btPrintResultFailure, btPrintResultOther }
    public enum BtSaveOptions { btDoNotSaveChanges, btSaveChanges, btPromptSave }
    public enum BtColors { btColorsMono = 0, btColors16 = 1, btColors256 = 2, btColors24Bit = 4 }
    public enum BtResolution { btFormatResolution, btScreenResolution }
    public enum BtInputDataFile { btTextFile, btODBC }
    public enum BtMessageSeverity { btMessageSeverityInformation, btMessageSeverityWarning, btMessageSeverityError }

    public class Message
    {
        public string Text { get; set; }
        public BtMessageSeverity Severity { get; set; }
    }

    public class Messages : List<Message> { }

    /// <summary>One engine: Initialize starts it, Close ends it.</summary>
    public class BtApp : IDisposable
    {
        public Application Application { get; private set; }
        public void Initialize() { if (Application == null) Application = new Application(); }
        public bool IsAlive() { return Application != null; }
        /// <summary>
        /// Only drops the Application, while the engine ends its process on close.
        /// </summary>
        public void Close() { Application = null; }
        public void Dispose() { Close(); }
    }

    public class Application
    {
        public Application() { Formats = new Formats(); LicenseServer = new LicenseServer(); }
        public Formats Formats { get; private set; }
        public LicenseServer LicenseServer { get; private set; }
        /// <summary>
        /// Always "1.0" here, not the engine's real version.
        /// </summary>
        public string FullVersion { get { return "1.0"; } }
    }

    /// <summary>The licence server of this stand-in is never reached: it stays disconnected.</summary>
    public class LicenseServer
    {
        public bool IsConnected { get { return false; } }
        public void Connect() { }
    }

    public class Formats
    {
        /// <summary>
        /// The engine closes its first open format when closeOutFirstFormat is true, but this stub
        /// ignores that argument and loads a new Format from the file on each call.
        /// </summary>
        public Format Open(string fileName, bool closeOutFirstFormat, string printer)
        {
            Format format = new Format(fileName);
            if (!string.IsNullOrEmpty(printer))
                format.Printer = printer;
            return format;
        }
    }

    public class SubString
    {
        internal P.SubString Item;
        public string Name { get { return Item.Name; } }
        public string Value { get { return Item.Value; } set { Item.Value = value; } }
    }

    public class SubStrings
    {
        private readonly P.LabelFormat _format;
        internal SubStrings(P.LabelFormat format) { _format = format; }
        public int Count { get { return _format.SubStrings.Count; } }
        /// <summary>1-based, as the engine counts.</summary>
        public SubString GetSubString(int index) { return new SubString { Item = _format.SubStrings[index - 1] }; }
    }

    public class QueryPrompt
    {
        internal P.QueryPrompt Item;
        public string Name { get { return Item.Name; } }
        public string DefaultReply { get { return Item.DefaultReply; } }
        public string Value { get { return Item.Value; } set { Item.Value = value; } }
    }

    public class QueryPrompts
    {
        private readonly P.LabelFormat _format;
        internal QueryPrompts(P.LabelFormat format) { _format = format; }
        public int Count { get { return _format.QueryPrompts.Count; } }
        public QueryPrompt GetQueryPrompt(int index) { return new QueryPrompt { Item = _format.QueryPrompts[index - 1] }; }

        public string ExportToXML()
        {
            StringBuilder xml = new StringBuilder("<QueryPrompts>");
            foreach (P.QueryPrompt q in _format.QueryPrompts)
                xml.AppendFormat("<QueryPrompt Name=\"{0}\"><DefaultReply>{1}</DefaultReply><Value>{2}</Value></QueryPrompt>",
                    SecurityElement.Escape(q.Name), SecurityElement.Escape(q.DefaultReply), SecurityElement.Escape(q.Value));
            return xml.Append("</QueryPrompts>").ToString();
        }
    }

    public class TextFile
    {
        public string FileName { get; set; }
    }

    public class Database
    {
        public BtInputDataFile Type { get { return BtInputDataFile.btTextFile; } }
        public string Name { get; internal set; }
        public TextFile TextFile { get; internal set; }
    }

    public class Databases
    {
        private readonly List<Database> _items = new List<Database>();
        internal Databases(P.LabelFormat format)
        {
            if (format.DatabaseConnections.Count > 0)
                _items.Add(new Database { Name = "TextDB", TextFile = new TextFile { FileName = Path.ChangeExtension(format.FileName, ".txt") } });
            QueryPrompts = new QueryPrompts(format);
        }
        public int Count { get { return _items.Count; } }
        public Database GetDatabase(int index) { return _items[index - 1]; }
        public QueryPrompts QueryPrompts { get; private set; }
    }

    public class ViewRecordNavigator
    {
        public bool Enabled { get; set; }
        public int CurrentRecord { get; set; }
    }

    /// <summary>One open label format.</summary>
    public class Format
    {
        private readonly P.LabelFormat _format;

        public Format(string fileName)
        {
            _format = new P.LabelFormat(fileName);
            _format.Load();
            NamedSubStrings = new SubStrings(_format);
            Databases = new Databases(_format);
            ViewRecordNavigator = new ViewRecordNavigator();
            UseDatabase = Databases.Count > 0;
        }

        public SubStrings NamedSubStrings { get; private set; }
        public Databases Databases { get; private set; }
        public ViewRecordNavigator ViewRecordNavigator { get; private set; }
        public bool EnablePrompting { get { return _format.PrintSetup.EnablePrompting; } set { _format.PrintSetup.EnablePrompting = value; } }
        public string Printer { get { return _format.PrintSetup.PrinterName; } set { _format.PrintSetup.PrinterName = value; } }
        public int IdenticalCopiesOfLabel { get { return _format.PrintSetup.IdenticalCopiesOfLabel; } set { _format.PrintSetup.IdenticalCopiesOfLabel = value; } }
        public int NumberSerializedLabels { get { return _format.PrintSetup.NumberOfSerializedLabels; } set { _format.PrintSetup.NumberOfSerializedLabels = value; } }
        public string RecordRange { get { return _format.PrintSetup.RecordRange; } set { _format.PrintSetup.RecordRange = value; } }
        public bool SupportsSetIdenticalCopies { get { return _format.PrintSetup.SupportsIdenticalCopies; } }
        public bool SupportsSetSerializedCopies { get { return _format.PrintSetup.SupportsSerializedLabels; } }
        public bool UseDatabase { get; set; }
        public bool PrintToFile { get; set; }
        public string PrinterFile { get; set; }
        public string PrintToFileLicense { get; set; }

        /// <summary>The prompt form: one edit box per screen-data substring, or "" when the format does not prompt.</summary>
        public string ExportPromptToXML(object options)
        {
            if (!EnablePrompting)
                return "";
            // The background is a fixed 400 by 300, and the edit boxes come only from screen-data
            // substrings, whereas the engine exports the prompt dialog designed in the format.
            StringBuilder xml = new StringBuilder("<PROMPTSCREEN><BACKGROUND><DIMENSION><WIDTH>400</WIDTH><HEIGHT>300</HEIGHT></DIMENSION></BACKGROUND>");
            foreach (P.SubString s in _format.SubStrings.Where(s => s.Type == P.SubstringType.btSubstringTypeScreenData))
                xml.AppendFormat("<EDITBOX><NAME>{0}</NAME><CAPTION>{0}</CAPTION><TEXT>{1}</TEXT></EDITBOX>", SecurityElement.Escape(s.Name), SecurityElement.Escape(s.Value));
            return xml.Append("</PROMPTSCREEN>").ToString();
        }

        /// <summary>Sets the substrings named in "name delim value delim ...".</summary>
        public void SetPrompts(string values, string delimiter)
        {
            string[] parts = values.Split(new[] { delimiter }, StringSplitOptions.None);
            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                P.SubString s = _format.SubStrings[parts[i]];
                if (s == null)
                    throw new ArgumentException("The format has no prompt '" + parts[i] + "'.");
                s.Value = parts[i + 1];
            }
        }

        public void ExportToFile(string fileName, string imageType, BtColors colors, BtResolution resolution, BtSaveOptions saveOptions)
        {
            int lines = 2 + _format.SubStrings.Count + _format.QueryPrompts.Count;
            // The colors, resolution and saveOptions arguments are ignored, and the image is a
            // plain listing of values whose height comes from the line count, so 3 substrings and
            // 1 prompt give 6 lines and 100 pixels; the engine renders the label design.
            using (Bitmap image = _format.ExportImage(new Size(300, Math.Max(100, 10 + lines * 15))))
            using (FileStream file = File.Create(fileName))
                image.Save(file, string.Equals(imageType, "BMP", StringComparison.OrdinalIgnoreCase) ? ImageFormat.Bmp : ImageFormat.Jpeg);
        }

        /// <summary>Writes the resolved job as text: to PrinterFile when printing to file, else into the job folder.</summary>
        public BtPrintResult Print(string jobName, bool waitForSpoolJobToComplete, int timeoutMs, out Messages messages)
        {
            // waitForSpoolJobToComplete and timeoutMs are not used, and the job is written as text
            // rather than sent to the printer, so a timeout result never comes back.
            messages = new Messages();
            if (string.IsNullOrEmpty(Printer))
            {
                messages.Add(new Message { Text = "No printer is selected.", Severity = BtMessageSeverity.btMessageSeverityError });
                return BtPrintResult.btPrintResultFailure;
            }
            StringBuilder job = new StringBuilder();
            job.AppendLine("Format: " + _format.FileName);
            job.AppendLine("Printer: " + Printer);
            job.AppendLine("Copies: " + IdenticalCopiesOfLabel);
            job.AppendLine("Serialized: " + NumberSerializedLabels);
            if (UseDatabase && Databases.Count > 0)
            {
                job.AppendLine("Database: " + Databases.GetDatabase(1).TextFile.FileName);
                job.AppendLine("RecordRange: " + RecordRange);
            }
            _format.AppendValues(job);
            string path = PrinterFile;
            if (!PrintToFile)
            {
                Directory.CreateDirectory(LabelEngineSettings.JobFolder);
                path = LabelEngineSettings.NewJobFile("job");
            }
            File.WriteAllText(path, job.ToString(), Encoding.UTF8);
            messages.Add(new Message { Text = "Printed " + Path.GetFileName(_format.FileName) + " to " + Printer + ".", Severity = BtMessageSeverity.btMessageSeverityInformation });
            return BtPrintResult.btPrintResultSuccess;
        }

        /// <summary>Writes the format back in the stand-in's text format, keeping its first line.</summary>
        public void Save()
        {
            List<string> lines = new List<string> { File.ReadLines(_format.FileName).First() };
            lines.Add("Printer: " + Printer);
            lines.Add("Copies: " + IdenticalCopiesOfLabel);
            lines.Add("Serialized: " + NumberSerializedLabels);
            lines.Add("Prompting: " + (EnablePrompting ? "yes" : "no"));
            lines.Add("RecordRange: " + RecordRange);
            lines.AddRange(_format.DatabaseConnections.UsedDatabaseFieldNames.Select(f => "Field: " + f));
            lines.AddRange(_format.SubStrings.Select(s => (s.Type == P.SubstringType.btSubstringTypeScreenData ? "SubString: "
                : "SubString (" + s.Type.ToString().Substring("btSubstringType".Length) + "): ") + s.Name + " = " + s.Value));
            lines.AddRange(_format.QueryPrompts.Select(q => "Prompt: " + q.Name + " = " + q.DefaultReply));
            File.WriteAllLines(_format.FileName, lines, Encoding.UTF8);
        }

        public void Close(BtSaveOptions saveOptions)
        {
            // btPromptSave is treated like btDoNotSaveChanges here, whereas the engine asks the
            // user whether to save.
            if (saveOptions == BtSaveOptions.btSaveChanges)
                Save();
        }
    }
}
