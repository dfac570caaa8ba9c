// Stand-in for the print engine's runner of the system database service's requests (reprints and label previews).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Seagull.BarTender.Print;

namespace Seagull.BarTender.PrintServer.Tasks
{
    /// <summary>
    /// Runs a request document (XMLScript root, Command elements): each Reprint prints its label
    /// format again with the logged substring values, as a job file like XMLScriptTask's; each
    /// ExportLabelToImage draws the label. Response holds the answer document (Response, Command
    /// with the request's BtSystem element, Reprint and ExportLabelToImage results with messages).
    /// </summary>
    public class XMLRequestTask : Task
    {
        /// <summary>Message number of a job sent to the printer.</summary>
        public const int JobSentMessageId = 1750;

        private readonly string _request;

        public XMLRequestTask(string request)
        {
            _request = request;
        }

        public string Response { get; private set; }

        protected override void Execute()
        {
            XDocument request = XDocument.Parse(_request);
            XElement response = new XElement("Response");
            foreach (XElement command in request.Root.Elements("Command"))
            {
                XElement answer = new XElement("Command");
                if (command.Element("BtSystem") != null)
                    answer.Add(new XElement(command.Element("BtSystem")));
                foreach (XElement reprint in command.Elements("Reprint"))
                    answer.Add(Run("Reprint", reprint, Reprint));
                foreach (XElement export in command.Elements("ExportLabelToImage"))
                    answer.Add(Run("ExportLabelToImage", export, Export));
                response.Add(answer);
            }
            Response = response.ToString();
        }

        private XElement Run(string name, XElement command, Func<XElement, LabelFormat, XElement> action)
        {
            XElement result = new XElement(name);
            try
            {
                LabelFormat format = Open(command.Element("Format"));
                XElement done = action(command, format);
                result.Add(done.Nodes());
            }
            catch (Exception ex)
            {
                result.Add(MessageElement(0, "Error", ex.Message));
            }
            return result;
        }

        /// <summary>The format named by path, or sent as a base64 blob with its name.</summary>
        private static LabelFormat Open(XElement format)
        {
            if (format == null || string.IsNullOrEmpty(format.Value))
                throw new InvalidOperationException("The request names no label format.");
            string fileName = format.Value;
            string name = (string)format.Attribute("Name");
            if (!string.IsNullOrEmpty(name))
            {
                fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "-" + name);
                File.WriteAllBytes(fileName, Convert.FromBase64String(format.Value));
            }
            LabelFormat labelFormat = new LabelFormat(fileName);
            labelFormat.Load();
            return labelFormat;
        }

        /// <summary>Sets the substrings named by the label's objects (or their shared substrings).</summary>
        private static void Apply(LabelFormat format, XElement label)
        {
            if (label == null)
                return;
            foreach (XElement obj in label.Elements("Object"))
            {
                SubString byName = format.SubStrings[(string)obj.Element("Name")];
                if (byName != null && obj.Element("DatasourceValue") != null)
                    byName.Value = obj.Element("DatasourceValue").Value;
                foreach (XElement sub in obj.Elements("SubString"))
                {
                    SubString shared = format.SubStrings[(string)sub.Element("Sharename")];
                    if (shared != null && sub.Element("Value") != null)
                        shared.Value = sub.Element("Value").Value;
                }
            }
        }

        private XElement Reprint(XElement reprint, LabelFormat format)
        {
            string printer = (string)reprint.Element("PrintSetup")?.Element("Printer") ?? format.PrintSetup.PrinterName;
            int labels = 0;
            StringBuilder job = new StringBuilder();
            job.AppendLine("Reprint: " + (string)reprint.Element("JobName"));
            job.AppendLine("Format: " + format.FileName);
            job.AppendLine("Printer: " + printer);
            foreach (XElement label in reprint.Descendants("Label"))
            {
                Apply(format, label);
                labels++;
                foreach (SubString s in format.SubStrings)
                    job.AppendLine(string.Format("Label {0} SubString: {1} = {2}", labels, s.Name, s.Value));
            }
            Directory.CreateDirectory(LabelEngineSettings.JobFolder);
            string path = LabelEngineSettings.NewJobFile("reprint");
            File.WriteAllText(path, job.ToString(), new UTF8Encoding(false));
            // This message reports the job as sent to the printer, but in this stub the job only
            // goes into the job file written above and no printer receives it, unlike the real
            // engine, which prints the reprint.
            return new XElement("Reprint", MessageElement(JobSentMessageId, "Information",
                string.Format("The job ({0} labels) was sent to printer '{1}'.", labels, printer)));
        }

        private XElement Export(XElement export, LabelFormat format)
        {
            Apply(format, export.Element("Label"));
            int dpi;
            if (!int.TryParse((string)export.Element("DPI"), out dpi) || dpi <= 0)
                dpi = 96;
            // This stub draws every label at a fixed size of 4 by 2 inches at the requested
            // resolution (96 dpi when DPI is missing or not positive), whereas the real engine
            // renders the label at its own size.
            using (Bitmap image = format.ExportImage(new Size(4 * dpi, 2 * dpi)))
            using (MemoryStream png = new MemoryStream())
            {
                image.Save(png, ImageFormat.Png);
                return new XElement("ExportLabelToImage", new XElement("Image", Convert.ToBase64String(png.ToArray())));
            }
        }

        private static XElement MessageElement(int id, string severity, string text)
        {
            return new XElement("Message", new XElement("Id", id), new XElement("Severity", severity),
                new XElement("Category", "Print"), new XElement("Text", text));
        }
    }
}
