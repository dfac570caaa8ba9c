// Stand-in for the browser print client's automation objects: lists this machine's printers, issues no print-to-file licence.
using System.Configuration;
using System.Drawing.Printing;
using System.Text;

namespace BarTenderPrintClientWPS
{
    public interface Printers
    {
        string GetPrinterAndModelNames();
        string GetPrinterNames(bool markDefault);
    }

    /// <summary>
    /// The printers are this machine's installed printers, then those of the appSettings key
    /// "PrintClient.Printers" ("name=model;name=model"); the first one is the default.
    /// </summary>
    public class PrintersClass : Printers
    {
        /// <summary>"name,model\n" for each printer.</summary>
        public string GetPrinterAndModelNames()
        {
            StringBuilder result = new StringBuilder();
            foreach (string[] p in List())
                result.Append(p[0] + "," + p[1] + "\n");
            return result.ToString();
        }

        /// <summary>"name\n" for each printer; with markDefault the default one ends in "\r".</summary>
        public string GetPrinterNames(bool markDefault)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            foreach (string[] p in List())
            {
                result.Append(p[0] + (markDefault && first ? "\r\n" : "\n"));
                first = false;
            }
            return result.ToString();
        }

        private static System.Collections.Generic.List<string[]> List()
        {
            var list = new System.Collections.Generic.List<string[]>();
            try
            {
                foreach (string name in PrinterSettings.InstalledPrinters)
                    list.Add(new[] { name, name });
            }
            catch { }
            string setting = ConfigurationManager.AppSettings["PrintClient.Printers"] ?? "";
            foreach (string entry in setting.Split(';'))
            {
                string[] pair = entry.Split('=');
                if (pair[0].Trim().Length > 0)
                    list.Add(new[] { pair[0].Trim(), (pair.Length > 1 ? pair[1] : pair[0]).Trim() });
            }
            return list;
        }
    }

    public interface Printer
    {
        bool CreatePrintToFileLicense(string printerName, out string license);
        void DecryptPrintFile(string printerName, string fileName);
    }

    public class PrinterClass : Printer
    {
        /// <summary>The licence is refused: none is issued, so the engine writes a plain print file.</summary>
        public bool CreatePrintToFileLicense(string printerName, out string license)
        {
            license = "";
            return false;
        }

        /// <summary>A print file written without a licence is not encrypted: it stays as it is.</summary>
        public void DecryptPrintFile(string printerName, string fileName) { }
    }
}
