// Stand-in for the printer driver automation COM library: enumerates the installed printers.
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace DriverAutomationLibrary
{
    public class Printer
    {
        public string Name { get; set; }
        public string ModelName { get; set; }
        public string PortName { get; set; }
        public string Comment { get; set; }
        public string Location { get; set; }
    }

    public class Printers : IEnumerable
    {
        internal readonly List<Printer> Items = new List<Printer>();

        public int Count
        {
            get { return Items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class PrintServer
    {
        /// <summary>
        /// Fills the list with the printers installed on this machine (the server name is not used).
        /// </summary>
        public void EnumeratePrinters(Printers printers, string serverName)
        {
            foreach (string name in PrinterSettings.InstalledPrinters)
                printers.Items.Add(new Printer { Name = name, ModelName = string.Empty, PortName = string.Empty, Comment = string.Empty, Location = string.Empty });
        }
    }
}
