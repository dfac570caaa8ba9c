// Stand-in for the label print engine's label format: reads the small text label format file defined below.
//
// Label format file of this stand-in (text, UTF-8, one entry a line):
//   line 1                          two characters, then the format-file signature that callers check
//                                   before they open a file (BatchMaker MainForm.FormatFileId); the rest
//                                   of the line is ignored.
//   # TEXT                          comment; blank lines are ignored
//   Printer: NAME                   printer the format prints to
//   Tray: NAME                      paper tray ("Use Printer Settings" leaves it to the driver)
//   Copies: N                       identical copies of each label (default 1)
//   Serialized: N                   serialized labels (default 1)
//   Prompting: yes|no               prompt for data at print time (default no)
//   RecordRange: TEXT               records to print when a database is used (default "All")
//   Field: NAME                     a database field that the format uses (one line each)
//   SubString: NAME = VALUE         a named substring of screen data
//   SubString (TYPE): NAME = VALUE  a named substring of another source; TYPE is a SubstringType name
//                                   without its "btSubstringType" prefix (Database, Date, Time)
//   Prompt: NAME = DEFAULT          a query prompt and its default reply
//   MediaHandling: ACTION, OCCURRENCE[, N]   media handling; ACTION and OCCURRENCE are the
//                                   MediaHandlingAction/Occurrence names without "btMH"; N labels
// Any other line makes the file unreadable, as a file of another kind would be.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Seagull.BarTender.Print.Database;

namespace Seagull.BarTender.Print
{
    public enum SubstringType { btSubstringTypeScreenData, btSubstringTypeDatabase, btSubstringTypeDate, btSubstringTypeTime }

    public class SubString
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public SubstringType Type { get; set; }
    }

    public class SubStrings : List<SubString>
    {
        public SubString this[string name] { get { return this.FirstOrDefault(s => s.Name == name); } }
    }

    public class QueryPrompt
    {
        public string Name { get; set; }
        public string DefaultReply { get; set; }
        public string Value { get; set; }
    }

    public class QueryPrompts : List<QueryPrompt>
    {
        public QueryPrompt this[string name] { get { return this.FirstOrDefault(q => q.Name == name); } }
    }

    public class LabelPrintSetup
    {
        public string PrinterName { get; set; }
        public int IdenticalCopiesOfLabel { get; set; } = 1;
        public int NumberOfSerializedLabels { get; set; } = 1;
        public bool EnablePrompting { get; set; }
        public string RecordRange { get; set; } = "All";
        public bool SupportsIdenticalCopies { get { return true; } }
        public bool SupportsSerializedLabels { get { return true; } }
    }

    public class MediaHandlingSettings
    {
        public MediaHandlingAction Action { get; set; }
        public MediaHandlingOccurrence Occurrence { get; set; }
        public MediaHandlingDataItemType DataItemType { get; set; }
        public string DataItemName { get; set; }
        public int NumberLabels { get; set; }
        public bool IgnoreCase { get; set; }
    }

    public class PageSetup
    {
        public string Tray { get; set; } = "Use Printer Settings";
        public MediaHandlingSettings MediaHandling { get; set; }
    }

    /// <summary>A label format file of the stand-in's text format; Load reads it.</summary>
    public class LabelFormat
    {
        public LabelFormat(string fileName)
        {
            FileName = fileName;
            PrintSetup = new LabelPrintSetup();
            PageSetup = new PageSetup();
            DatabaseConnections = new DatabaseConnections();
            SubStrings = new SubStrings();
            QueryPrompts = new QueryPrompts();
        }

        public string FileName { get; private set; }
        public LabelPrintSetup PrintSetup { get; private set; }
        public PageSetup PageSetup { get; private set; }
        public DatabaseConnections DatabaseConnections { get; private set; }
        public SubStrings SubStrings { get; private set; }
        public QueryPrompts QueryPrompts { get; private set; }

        /// <summary>Reads the file; throws FileNotFoundException or FormatException (with the line) when it cannot.</summary>
        public void Load()
        {
            string[] lines = File.ReadAllLines(FileName, Encoding.UTF8);
            if (lines.Length == 0 || lines[0].Length < 3)
                throw new FormatException(string.Format("'{0}' is not a label format.", Path.GetFileName(FileName)));
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int colon = line.IndexOf(':');
                if (colon < 0)
                    throw BadLine(i, line);
                string key = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();
                string type = null;
                int paren = key.IndexOf('(');
                if (paren > 0 && key.EndsWith(")"))
                {
                    type = key.Substring(paren + 1, key.Length - paren - 2).Trim();
                    key = key.Substring(0, paren).Trim();
                }
                switch (key)
                {
                    case "Printer": PrintSetup.PrinterName = value; break;
                    case "Tray": PageSetup.Tray = value; break;
                    case "Copies": PrintSetup.IdenticalCopiesOfLabel = int.Parse(value); break;
                    case "Serialized": PrintSetup.NumberOfSerializedLabels = int.Parse(value); break;
                    case "Prompting": PrintSetup.EnablePrompting = value.Equals("yes", StringComparison.OrdinalIgnoreCase); break;
                    case "RecordRange": PrintSetup.RecordRange = value; break;
                    case "Field": DatabaseConnections.UsedDatabaseFieldNames.Add(value); break;
                    case "SubString":
                        SubStrings.Add(new SubString
                        {
                            Name = NameOf(value, i, line),
                            Value = ValueOf(value),
                            Type = type == null ? SubstringType.btSubstringTypeScreenData : (SubstringType)Enum.Parse(typeof(SubstringType), "btSubstringType" + type)
                        });
                        break;
                    case "Prompt":
                        QueryPrompts.Add(new QueryPrompt { Name = NameOf(value, i, line), DefaultReply = ValueOf(value), Value = ValueOf(value) });
                        break;
                    case "MediaHandling":
                        string[] parts = value.Split(',');
                        PageSetup.MediaHandling = new MediaHandlingSettings
                        {
                            Action = (MediaHandlingAction)Enum.Parse(typeof(MediaHandlingAction), "btMH" + parts[0].Trim()),
                            Occurrence = (MediaHandlingOccurrence)Enum.Parse(typeof(MediaHandlingOccurrence), "btMH" + parts[1].Trim()),
                            NumberLabels = parts.Length > 2 ? int.Parse(parts[2]) : 0
                        };
                        break;
                    default:
                        throw BadLine(i, line);
                }
            }
        }

        /// <summary>Appends the job text lines of the substrings and query prompts with their current values.</summary>
        internal void AppendValues(StringBuilder job)
        {
            foreach (SubString s in SubStrings)
                job.AppendLine(string.Format("SubString: {0} = {1}", s.Name, s.Value));
            foreach (QueryPrompt q in QueryPrompts)
                job.AppendLine(string.Format("Prompt: {0} = {1}", q.Name, q.Value));
        }

        /// <summary>Draws the label: its file name, then each substring and query prompt with its current value.</summary>
        public Bitmap ExportImage(Size size)
        {
            Bitmap image = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(image))
            using (Font bold = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 0, 0, size.Width - 1, size.Height - 1);
                float y = 4;
                g.DrawString(Path.GetFileNameWithoutExtension(FileName), bold, Brushes.Black, 4, y);
                y += bold.GetHeight(g) + 4;
                foreach (SubString s in SubStrings)
                {
                    g.DrawString(s.Name + ": " + s.Value, font, Brushes.Black, 4, y);
                    y += font.GetHeight(g);
                }
                foreach (QueryPrompt q in QueryPrompts)
                {
                    g.DrawString(q.Name + "? " + q.Value, font, Brushes.DarkBlue, 4, y);
                    y += font.GetHeight(g);
                }
            }
            return image;
        }

        private static string NameOf(string value, int index, string line)
        {
            int eq = value.IndexOf('=');
            if (eq <= 0)
                throw BadLine(index, line);
            return value.Substring(0, eq).Trim();
        }

        private static string ValueOf(string value)
        {
            return value.Substring(value.IndexOf('=') + 1).Trim();
        }

        private static FormatException BadLine(int index, string line)
        {
            return new FormatException(string.Format("Line {0} is not understood: {1}", index + 1, line));
        }
    }

    public enum MessageSeverity { Information, Warning, Error }

    public class Message
    {
        public Message(string text, int id, MessageSeverity severity, string category)
        {
            Text = text; ID = id; Severity = severity; Category = category;
        }
        public string Text { get; private set; }
        public int ID { get; private set; }
        public MessageSeverity Severity { get; private set; }
        public string Category { get; private set; }
    }

    public class Messages : List<Message>
    {
        public override string ToString() { return string.Join(Environment.NewLine, this.Select(m => m.Text)); }
    }
}

namespace Seagull.BarTender.Print.Database
{
    public class DatabaseConnections
    {
        private readonly List<string> _fields = new List<string>();

        /// <summary>One connection when the format uses any database field.</summary>
        public int Count { get { return _fields.Count > 0 ? 1 : 0; } }
        public List<string> UsedDatabaseFieldNames { get { return _fields; } }
    }
}
