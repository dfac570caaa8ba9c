using System;
using System.Collections.Generic;
using System.Configuration;
using BarTenderPrintClientWPS;

/// <summary>
/// Helper for Configurator that gets list of valid printer drivers from
/// BarTender, and sorts them.
/// </summary>
public class PrinterList
{
    private PrinterInfo[] m_serverPrinters;
    private PrinterInfo[] m_clientPrinters;
    private List<string> m_uniqueModels;
    private string m_defaultPrinterName = "";

    // Class for holding validated information about BarTender print drivers
    public class PrinterInfo : IComparable
    {
        private bool m_bEnabled;
        private string m_sCompatPrinterName;
        private string m_sDriverName;
        private string m_sFriendlyName;
        private bool m_bIsServer;

        public PrinterInfo(string sFriendlyName, string sDriverName, string sCompatPrinterName, 
            bool bEnabled, bool isServer)
        {
            m_sFriendlyName = sFriendlyName;
            m_sDriverName = sDriverName;
            m_sCompatPrinterName = sCompatPrinterName;
            m_bEnabled = bEnabled;
            m_bIsServer = isServer;
        }

        private PrinterInfo()
        { 
        }

        public int CompareTo(object obj)
        {
            PrinterInfo p = (PrinterInfo)obj;
            return this.FriendlyName.CompareTo(p.FriendlyName);
        }

        public string FriendlyName
        {
            get { return m_sFriendlyName; }
        }

        public string DriverName
        {
            get { return m_sDriverName; }
        }

        public string CompatiblePrinterName
        {
            get { return m_sCompatPrinterName; }
        }

        public bool IsEnabled
        {
            get { return m_bEnabled; }
        }

        public string PrinterString
        {
            get { return m_sFriendlyName + "," +
                  m_sDriverName + "," + m_sCompatPrinterName + "\n"; }
        }
        
        public bool IsServer
        {
            get { return m_bIsServer; }
        }
    }

    /// <summary>
    /// Constructor - Get list of printers, store arrays.
    /// </summary>
    public PrinterList(Config config)
    {
        Printers printers = null;
        string sRes = string.Empty;
        try
        {
            printers = new PrintersClass();
            sRes = printers.GetPrinterAndModelNames();
        }
        catch
        {
            // Any failure leaves an empty result, which splits into one item and so gives a
            // zero-length server array.
            sRes = string.Empty;
            printers = null;
        }


        // Each entry is expected to end in a line feed, so the last split item is the empty
        // remainder and is skipped by using Length-1; "A,m1\nB,m2\n" gives two printers.
        string[] items = sRes.Split(new char[] { '\n' });
        m_serverPrinters = new PrinterInfo[items.Length-1];

        for (int i=0; i < (items.Length-1); i++)
        {
            if ((items[i].Length > 0))
            {
                // Each non-empty line must hold a comma, or reading the driver name throws.
                string[] sItems = items[i].Split(new char[] { ',' });
                string sFriendlyName = sItems[0].Trim();
                string sDriverName = sItems[1].Trim();
                bool bEnabled = config.GetServerPrinterEnabled(sFriendlyName);
                m_serverPrinters[i] = new PrinterInfo(sFriendlyName, sDriverName, "", bEnabled, true);
            }
        }

        // sort the server printers array
        System.Array.Sort(m_serverPrinters);

        // see which of these printers is BarTender's default one
        sRes = (printers != null) ? printers.GetPrinterNames(true) : string.Empty;
        items = sRes.Split(new char[] {'\n'});

        // The default printer is the entry carrying a carriage return; the loop stops at the first
        // one found and TrimEnd removes that marker.
        for (int i=0; i < (items.Length-1) && (m_defaultPrinterName.Length == 0); i++)
        {
            if (items[i].Contains("\r"))
            {
                m_defaultPrinterName = items[i].TrimEnd();
            }
        }

        // Models are gathered after sorting, and each driver name appears once, sorted by ordinal
        // default comparison of List.Sort.
        PrinterInfo[] aPrinterInfo = this.ServerPrinters;
        m_uniqueModels = new List<string>();
        for (int i=0; i < aPrinterInfo.Length; i++)
        {
            if ((aPrinterInfo[i].DriverName != null) && (!m_uniqueModels.Contains(aPrinterInfo[i].DriverName)))
            {
                m_uniqueModels.Add(aPrinterInfo[i].DriverName);
            }
        }
    
        m_uniqueModels.Sort();
    }

    /// <summary>
    /// Build the client printer list from client printer friendly names and models,
    /// matching each client printer to a compatible server printer.
    /// </summary>
    /// <param name="clientPrinterString">Line feed separated list of "friendly name,model" entries</param>
    /// <param name="config">Configuration used to check which printers are enabled and compatible.</param>
    public void SetClientPrintersWithModels(string clientPrinterString, Config config)
    {
        if ((clientPrinterString == null) || (clientPrinterString == "") || (config == null))
        {
            return;
        }

        string[] items = clientPrinterString.Split(new char[] { '\n' });
        // Array slots stay null for empty lines; the later loops that read IsEnabled
        // skip such slots.
        m_clientPrinters = new PrinterInfo[items.Length - 1];

        for (int i = 0; i < (items.Length-1); i++)
        {
            if ((items[i].Length > 0))
            {
                string[] sItems = items[i].Split(new char[] { ',' });      
                string sFriendlyName = sItems[0].Trim();
                string sDriverName = sItems[1].Trim();
                
                // The client index i is kept so each printer lands in the slot of its own line
                // before the sort.
                SetClientPrinter(i, sFriendlyName, sDriverName, config);
            }
        }

        // sort the client printers array
        System.Array.Sort(m_clientPrinters);
    }

    /// <summary>
    /// Build the client printer list from client printer friendly names only;
    /// every client printer is enabled.
    /// </summary>
    /// <param name="clientPrinterString">Line feed separated list of client printer friendly names</param>
    /// <param name="config">Configuration; nothing is done when it is null.</param>
    public void SetClientPrintersWithoutModels(string clientPrinterString, Config config)
    {
        if ((clientPrinterString == null) || (clientPrinterString == "") || (config == null))
        {
            return;
        }

        string[] items = clientPrinterString.Split(new char[] { '\n' });
        m_clientPrinters = new PrinterInfo[items.Length - 1];

        for (int i = 0; i < (items.Length - 1); i++)
        {
            if ((items[i].Length > 0))
            {
                string sItem = items[i];   
                string sFriendlyName = sItem;
                string sDriverName = sItem;
                // With no model known, the friendly name also stands in as driver and compatible
                // name, and every entry is enabled.
                m_clientPrinters[i] = new PrinterInfo(sItem, sFriendlyName, sDriverName, true, false);
            }
        }

        // sort the client printers array
        System.Array.Sort(m_clientPrinters);
    }

   // Finds a server printer that can work with the client printer
    public string FindMatchingFriendlyName(string modelName, string printerNames, Config config)
    {
        bool bFound = false;
        string matchingServerPrinter = string.Empty;

        // look through all the printers to find one that's compatible,
        // enabled, and whose enabled/disabled status is true
        string[] printerNameList = printerNames.Split(new char[] { '\n' });

        int i = 0;
        // The loop condition runs the check after i has already advanced, so on a match i is one
        // past the matching entry, which is why i-1 is read below.
        for (; (i < printerNameList.Length) && !bFound; 
            bFound = GetClientPrinterEnabled(printerNameList[i], modelName, config), i++)
        {
            // The trim happens in the body, before the check on that same entry; a name is
            // compared after trimming.
            printerNameList[i] = printerNameList[i].Trim();
        }

        if (bFound)
        {
            matchingServerPrinter = printerNameList[i - 1];
        }

        return matchingServerPrinter;
    }

    private void SetClientPrinter(int clientPrinterIndex, string sFriendlyName, string sDriverName, Config config)
    {
        bool bFound = false;
        string matchingServerPrinter = "";

        // look through all the printers to find one that's compatible,
        // enabled
        int i=0;
        // Same post-increment pattern: the first enabled compatible server printer in sorted order
        // wins, found at i-1.
        for (; (i < m_serverPrinters.Length) && !bFound; 
            bFound = GetClientPrinterEnabled(sDriverName, m_serverPrinters[i].DriverName, config), i++)
        {
        }

        if (bFound)
        {
            matchingServerPrinter = m_serverPrinters[i-1].FriendlyName;
        }

        // A client printer with no matching server printer is kept but marked disabled, so it
        // drops out of GetClientPrinters and the client printer string.
        m_clientPrinters[clientPrinterIndex] = 
            new PrinterInfo(sFriendlyName, sDriverName, matchingServerPrinter, bFound, false);
    }

    // Check to see if the ClientPrinter should be on the list of printers
    private bool GetClientPrinterEnabled(string clientDriverName, string serverDriverName, Config config)
    {
        bool bFound = false;

        // Nothing matches unless the server model is enabled in the configuration, even an exact
        // driver name match.
        if (config.GetClientModelEnabled(serverDriverName))
        {
            if (serverDriverName == clientDriverName) 
            {
                bFound = true;
            }
            else
            {
                string compatPrinterList = config.GetCompatiblePrinters(serverDriverName);
                string blackListPrinterList = config.GetIncompatiblePrinters(serverDriverName);

                // A wildcard match on the incompatible list vetoes the printer before the
                // compatible list is consulted, so a driver on both lists is rejected.
                bool bChecked = false;

                {
                    string[] incompatiblePrinters = blackListPrinterList.Split(new char[] { '\n' });
                    foreach (string incompatibleDriverName in incompatiblePrinters)
                    {
                        if (Common.WildCardMatch(clientDriverName, incompatibleDriverName.Trim()))
                        {
                            bChecked = true;
                        }
                    }
                }

                if (!bChecked)
                {
                    string[] compatiblePrinters = compatPrinterList.Split(new char[] { '\n' });
                    foreach (string compatibleDriverName in compatiblePrinters)
                    {
                        if (Common.WildCardMatch(clientDriverName, compatibleDriverName.Trim()))
                        {
                            bFound = true;
                        }
                    }
                }
            }
        }

        return bFound;
    }

    public PrinterInfo[] ServerPrinters
    {
        get { return m_serverPrinters; }
    }

    public List<string> ServerPrintersList
    {
        get
        {
            List<string> listPrinters = new List<string>();
            foreach (PrinterInfo printerInfo in m_serverPrinters)
            {
                listPrinters.Add(printerInfo.FriendlyName);
            }
            return listPrinters;
        }
    }
    
    public PrinterInfo[] ClientPrinters
    {
        get { return m_clientPrinters; }
    }

    public List<string> Models
    {
        get { return m_uniqueModels; }
    }

    public string GetPrinterFriendlyName(string driverName)
    {
        // Returns the first server printer with that driver in sorted order, or an empty string
        // when none has it.
        for (int i = 0; i < m_serverPrinters.Length; i++)
        {
            if (m_serverPrinters[i].DriverName == driverName)
            {
                return (m_serverPrinters[i].FriendlyName);
            }
        }

        return (string.Empty);
    }

    /// <summary>
    /// Tries the configured driver first, then two fixed Adobe driver names; empty when none is
    /// installed.
    /// </summary>
    public string GetDistillerPrinterFriendlyName(string configAcrobatDriver)
    {
        string adobePDFName = GetPrinterFriendlyName(configAcrobatDriver);
        if (string.IsNullOrEmpty(adobePDFName))
        {
            adobePDFName = GetPrinterFriendlyName("AdobePS Acrobat Distiller");
        }
        if (string.IsNullOrEmpty(adobePDFName))
        {
            adobePDFName = GetPrinterFriendlyName("Adobe PDF Converter");
        }
        return adobePDFName;
    }

    public bool HasAdobePDFDriverInstalled(string configAcrobatDriver)
    {
        return !(string.IsNullOrEmpty(GetDistillerPrinterFriendlyName(configAcrobatDriver)));
    }

    public List<PrinterInfo> GetServerPrinters()
    {
        return GetPrinters(m_serverPrinters);
    }

    public List<PrinterInfo> GetClientPrinters()
    {
        return GetPrinters(m_clientPrinters);
    }

    public string GetClientPrinterString()
    {
        string sResult = "";

        if (m_clientPrinters != null)
        {
            for (int i = 0; i < m_clientPrinters.Length; i++)
            {
                if ((m_clientPrinters[i] != null) && m_clientPrinters[i].IsEnabled)
                {
                    sResult += m_clientPrinters[i].PrinterString;
                }
            }
        }
        return sResult;
    }

    private List<PrinterInfo> GetPrinters(PrinterInfo[] printers)
    {
        List<PrinterInfo> validPrinters = new List<PrinterInfo>();
        // Throws when the array is still null, which happens for client printers if neither Set
        // method ran with valid input.
        for (int i = 0; i < printers.Length; i++)
        {
            if ((printers[i] != null) && printers[i].IsEnabled)
            {
                validPrinters.Add(printers[i]);
            }
        }
        return validPrinters;
    }

    public string DefaultPrinter
    {
        get
        {
            return m_defaultPrinterName;
        }
    }

    /// <summary>
    /// Based on a friendly name passed in (from a dropdown list, for instance)
    /// export a printerInfo object from that print string.
    /// </summary>
    /// <param name="printerString">printer string (from a dropdown list, text box, whatever)</param>
    /// <returns>The matching printer info, or null.</returns>
    public PrinterInfo getPrinterFromCommaDelimited(string printerString)
    {

        //let's standardize the end of line symbols
        if (null == printerString)
        {
            return null;
        }
        // Carriage returns are removed so "Name,client\r\n" splits cleanly; commas and line feeds
        // both separate parts.
        printerString = printerString.Replace("\r\n", "\n");
        //Normal comma-delim-action
        string[] exploded = printerString.Split(new[] { '\n', ',' });
        string friendlyName = exploded[0];
        if (exploded.Length < 2)
        {
            return null;
        }
        PrinterInfo pi = null;
        // "c", "client" and "pdf" build a new enabled client entry; anything else must match a
        // server friendly name exactly or null is returned.
        if (exploded[1] == "c" || exploded[1] == "client" || exploded[1] == "pdf")
        {
            //this is a client printer
            pi = new PrinterInfo(friendlyName, "", "", true, false);
        }
        else
        {
            //This is a server printer
            //let's find out if it's the same frindly name as anything in serverPrinters
            foreach (PrinterInfo printerItem in ServerPrinters)
            {
                if (printerItem.FriendlyName == friendlyName)
                {
                    pi = printerItem;
                    break;
                }
            }
        }
        return pi;
    }
}
