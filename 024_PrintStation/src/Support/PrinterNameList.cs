using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Management;

namespace PrintStation.Support
{
    /// <summary>The names of the installed printers, shared by the printer lists (application resource "PrinterNameListResource").</summary>
    public class PrinterNameList : ObservableCollection<string>
    {
        /// <summary>Reads the installed printers again.</summary>
        public void Refresh()
        {
            Clear();
            foreach (string printerName in PrinterSettings.InstalledPrinters)
                Add(printerName);
        }

        /// <summary>The port the printer prints to, or an empty string when it is not known.</summary>
        public string GetPort(string printerName)
        {
            if (string.IsNullOrEmpty(printerName))
                return string.Empty;
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name, PortName FROM Win32_Printer"))
                    foreach (ManagementObject printer in searcher.Get())
                        if (string.Equals((string)printer["Name"], printerName, StringComparison.OrdinalIgnoreCase))
                            return (string)printer["PortName"] ?? string.Empty;
            }
            catch (Exception)
            {
                // No printer management on this system.
            }
            return string.Empty;
        }
    }
}
