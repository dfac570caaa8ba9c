/*
 * Holds the web client's settings, read from an XML config file and written back to it. Read loads
 * the document and pulls each value through GetNode into the properties, checking IsError after
 * the validating setters to build one combined error string; a run with no errors marks the object
 * loaded. Write reloads the same file, updates or appends each element through SetNode, and merges
 * the four printer and model hashtables into elements located by getPrinterNode before saving. The
 * setters share m_isError and m_errorText for validation, and m_bNeedsImageReload to flag changes
 * that affect preview images. Clone gives a copy with its own hashtables.
 */
using System;
using System.Xml;
using BarTender;
using System.Collections;

// Includes the options for individual printers and models on the printer selection
// screen of the web celient.
public class Config : ICloneable
{
	
	/// <summary>
	/// After the ResourceFolder setter this uses backslashes and ends with a backslash, or is a
	/// single backslash when no folder was given.
	/// </summary>
	private string m_resourceFolder;
    private string m_sessionFolder;
    /// <summary>
    /// JPG or BMP in any letter case; the ImageType setter refuses other values and keeps the old
    /// one.
    /// </summary>
    private string m_imageType;
    /// <summary>
    /// Holds the integer from IMAGE_COLORS cast to BtColors; Write stores it back as that integer.
    /// </summary>
    private BtColors m_colors;
    private string m_serverPrintMethod;
    /// <summary>
    /// Read and Write move the four preview size fields directly to and from the two children of
    /// PREVIEW_HEIGHT and PREVIEW_WIDTH, so the property checks do not run there.
    /// </summary>
    private bool m_autoHeight;
    private int m_height;
    private bool m_autoWidth;
    private int m_width;
    private string m_previewFile;
    private string m_printerFile;
    private string m_pdfFile;
    /// <summary>
    /// Kept upper case, FREE or STATIC, by the Layout setter.
    /// </summary>
    private string m_layout;
    /// <summary>
    /// Greater than 0 whenever it is set through NumCols.
    /// </summary>
    private int m_numCols;
    private bool m_isServerPrintEnabled;
    private bool m_isClientPrintEnabled;
    private bool m_isPDFEnabled;
    private bool m_useGraphicPrompt;
    
    // Use substrings or replacement strings in web client.
    private bool m_useSubstrings;
    // Use conditional and storage prompts in web client.
    private bool m_useQueryStrings;
    // Use no-conditional, no-storage and unnamed prompts in web client.
    private bool m_useDatabaseOptions;
    private bool m_useTextDatabase;
    private bool m_usePreview;
    private bool m_useCopyControl; 
    private bool m_showFormatName; 
    
    // Server printers is a hashtable that contains a printer name and a Bool to determine 
    // if a printer should shoe up in the list. This list will contain all server printers, 
    // but those are used to filter the printers shown, if the format isn't compatible with 
    // a particular printer it won't show up in the list.
    private Hashtable m_ServerPrinters = new Hashtable();
    // Client models and compaitble models list has the same format, a model name, and a 
    // string of bool to determine if that format is compatible with a particular client printer.
    private Hashtable m_ClientModels = new Hashtable();
    /// <summary>
    /// The compatible and incompatible tables map a model name to a printer list string kept as
    /// read, unparsed; a model first seen through a getter gets an empty string.
    /// </summary>
    private Hashtable m_CompatibleModels = new Hashtable();
    private Hashtable m_IncompatibleModels = new Hashtable();

    // Culture/language to display the pages. If blank, use default localized file.
    private string m_culture;
	// Number of formats to display on the list page.
	private int m_numPerPage;
	// Number of background BarTender processes. 
	private int m_numBtProcesses;
	// If user changes color of BT images, etc., need to rebuild images.
	private bool m_bNeedsImageReload;
    // Name of the Acrbat printer driver name to look for in the printer dialog box.
	private string m_acrobatPrinterDriverName;
	// Specifies either ActiveX or Java to print to client printers.
	private PrintClientType m_printClient;
	// Enabled printing to client printer through port.
	private bool m_comPrintingEnabled;
	private bool m_lptPrintingEnabled;
	private bool m_tcpPrintingEnabled;

    // Save serialization data in format file when printing.
	private bool m_saveIfSerialized;
	// Save changed data in format file when printing.
	private bool m_saveIfFormatDataChanged;
	// If the printer has complex settings, automatically show dialog when printing.
	private bool m_showPrintConfirmation;
	// Whether an error occured or not during stting up admin config values.
    private bool m_isError;
    // Error message.
    private string m_errorText;

    /// <summary>
    /// Used to indicate if the config data has been loaded.
    /// </summary>
    private bool m_isLoaded;
    #region IClonable Implementation.
    /// <summary>
    /// The explicit interface form returns the typed Clone, so an override of Clone in a subclass
    /// also applies through ICloneable.
    /// </summary>
    object ICloneable.Clone()
    {
        return this.Clone();
    }
    /// <summary>
    /// Create a copy of the current object.
    /// </summary>
    public virtual Config Clone()
    {
        // MemberwiseClone copies each field as is, which would leave both objects sharing the same
        // four hashtables.
        Config objConfig = this.MemberwiseClone() as Config;
        // Each table gets its own copy, so adding or replacing printers on the clone leaves the
        // original's lists alone; keys and values are strings and bools, so a shallow table copy
        // is enough.
        objConfig.m_ServerPrinters = (Hashtable)m_ServerPrinters.Clone();
        objConfig.m_ClientModels = (Hashtable)m_ClientModels.Clone();
        objConfig.m_CompatibleModels = (Hashtable)m_CompatibleModels.Clone();
        objConfig.m_IncompatibleModels = (Hashtable)m_IncompatibleModels.Clone();
        return objConfig;
    }
    #endregion
    /// <summary>
    /// Leaves every field at its default and the tables empty; Read fills them, and IsLoaded stays
    /// false until a Read finds no errors.
    /// </summary>
    public Config()
    {
    }

    /// <summary>
    /// This function is called by MasterPage.master to initialize all the config variables.
    /// </summary>
    public string Read(string sXMLFile)
    {
        // Collects one line per problem; an empty string at the end means the file was read
        // without errors.
        string errMsg = "";
        XmlDocument doc = new XmlDocument();
        
        // Load failures, such as a missing file or malformed XML, are not caught and reach the
        // caller.
        doc.Load(sXMLFile);
         
        //the folder where all bt and bted files are stored on the server
        this.ResourceFolder = this.GetNode(doc, "RESOURCE_FOLDER");
        // These four reads sit outside any try, so a missing element makes GetNode throw out of
        // Read.
        this.SessionFolder = this.GetNode(doc, "SESSION_FOLDER");
        this.Culture = this.GetNode(doc, "CULTURE_ID");
        this.ImageType = this.GetNode(doc, "IMAGE_TYPE");
        // Culture leaves m_isError alone, so this check reflects the ImageType setter; an invalid
        // type such as GIF adds its message and leaves the previous type in place.
        if (this.IsError)
        {
            errMsg = errMsg + this.ErrorText + "\n";
        }
        //the file image colors
        try
        {
            // Only a failure to parse the text as an integer is caught; any integer is then cast
            // to BtColors without a range check.
            this.ImageColors = (BarTender.BtColors)int.Parse(this.GetNode(doc, "IMAGE_COLORS"));
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch
        {
            errMsg += "Image Colors must be 0, 1, 2 or 4. 0: monochrome, 1: 16 colors, " + 
                        "2: 256 colors, 4: true color\n";
        }
        // not used
        this.ServerPrintingMethod = this.GetNode(doc, "SERVER_PRINT_METHOD");
        
        //client page layout
        this.Layout = this.GetNode(doc, "LAYOUT");
        if (this.IsError)
        {
            errMsg = errMsg + this.ErrorText + "\n";
        }
        //number of columns
        try
        {
            // Text that is not a number throws and reaches the catch message; a number of 0 or
            // less is refused by the NumCols setter, which sets IsError, so the setter's own
            // message is added instead.
            this.NumCols = int.Parse(this.GetNode(doc, "NUM_COLS"));
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch
        {
            errMsg += "Num cols must be a positive number greater than 0.\n";
        }

        //# of formats to display per page
        try
        {
            // Same split as NumCols: non-numeric text gives the catch message, and 0 or less gives
            // the NumPerPage setter's message while keeping the old value.
            this.NumPerPage = int.Parse(this.GetNode(doc, "NUM_PER_PAGE"));
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch
        {
            errMsg += "Num per page must be a positive number greater than 0.\n";
        }
        //# of BarTender processes, at least 1
        try
        {
            // Written straight to the field, since the NumBtProcesses setter does no clamping;
            // here 0 or a negative count such as -3 becomes 1.
            m_numBtProcesses = int.Parse(this.GetNode(doc, "NUM_BT_PROCESSES"));
            if (m_numBtProcesses <= 0)
            {
                m_numBtProcesses = 1;
            }
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch
        {
            errMsg += "Num BT Processes must be a positive number greater than 0.\n";
        }
        //A file (gif) that gets used when you don't want to display the bt image (right) -- 
        // typically when the format has been serialized, in which case the user wont be able to
        // get a preview, at least live, since the database has been printed out and is no longer 
        // bound to BT.
        m_previewFile = this.GetNode(doc, "PREVIEW_FILE");
        if (this.IsError)
        {
            errMsg = errMsg + this.ErrorText + "\n";
        }
        
        //Like the previewFile but used when printing to the client computer using direct port 
        // printing. Its substituted for the preview file when printing through the client.
        m_printerFile = this.GetNode(doc, "PRINTER_FILE");
        if (this.IsError)
        {
            errMsg = errMsg + this.ErrorText + "\n";
        }
        //A file used to inform the user that the formats that have pdf's embeded in them can't show up
        // when printing on a client printer.
        m_pdfFile = this.GetNode(doc, "PDF_FILE");
        if (this.IsError)
        {
            errMsg = errMsg + this.ErrorText + "\n";
        }
        // Acrobat printer driver name, defaults to Adobe PDF Converter.
        try
        {
            // A missing AcrobatPrinterDriver element makes GetNode throw, so the catch supplies
            // the default driver name.
            m_acrobatPrinterDriverName = this.GetNode(doc, "AcrobatPrinterDriver");
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch (Exception)
        {
            m_acrobatPrinterDriverName = "Adobe PDF Converter";
        }
        //Sets whether ActiveX or Java is used to print.
        try
        {
            // Matches the element text to a PrintClientType name ignoring case, so activex is
            // accepted; a missing element or an unknown name falls back to ActiveX.
            m_printClient = (PrintClientType)Enum.Parse(PrintClientType.ActiveX.GetType(), GetNode(doc, "PrintClient"), true);
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch (Exception)
        {
            m_printClient = PrintClientType.ActiveX;
        }
        //Save serialization data in format file when printing.
        try
        {
            // A missing element, or text that is not True or False in some letter case, falls back
            // to true.
            m_saveIfSerialized = bool.Parse(this.GetNode(doc, "SaveIfSerialized"));
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch (Exception)
        {
            m_saveIfSerialized = true;
        }
        try
        {
            // Same fallback as SaveIfSerialized: true when the element is absent or unreadable.
            m_saveIfFormatDataChanged = bool.Parse(this.GetNode(doc, "SaveIfChanged"));
            if (this.IsError)
            {
                errMsg = errMsg + this.ErrorText + "\n";
            }
        }
        catch (Exception)
        {
            m_saveIfFormatDataChanged = true;
        }
        try
        {
            // No setter runs here, so there is no IsError check; an absent or unreadable value
            // defaults to true.
            m_showPrintConfirmation = bool.Parse(this.GetNode(doc, "ShowPrintConfirmation"));
        }
        catch (Exception)
        {
            m_showPrintConfirmation = true;
        }
        
        // Used to determine if the options for print type should show up, ie. if both server and 
        // client options are enabled, a choice of either server printing or client printing should
        // show up.
        try
        {
            // The three flags share one try, so a bad SERVER value leaves CLIENT and PDF at their
            // earlier values and adds only one message.
            this.IsServerPrintEnabled = bool.Parse(this.GetNode(doc, "SERVER"));
            this.IsClientPrintEnabled = bool.Parse(this.GetNode(doc, "CLIENT"));
            this.IsPDFEnabled = bool.Parse(this.GetNode(doc, "PDF"));
        }
        catch
        {
            errMsg += "Server, client and PDF must be set to True or False\n";
        }
        // Use various fixed/prompted options to overrite data in format file.
        try
        {
            // Same shared-try rule: the first flag that fails to parse stops the rest of this
            // group from being assigned.
            this.UseSubstrings = bool.Parse(this.GetNode(doc, "USE_SUBSTRINGS"));
            this.UseTextDatabase = bool.Parse(this.GetNode(doc, "USE_TEXT_DB"));
            this.UseQueryStrings = bool.Parse(this.GetNode(doc, "USE_QUERY_PROMPT"));
            this.UsePreviewImage = bool.Parse(this.GetNode(doc, "USE_PREVIEW_IMAGE"));
            this.UseDatabaseOptions = bool.Parse(this.GetNode(doc, "USE_DB_OPTIONS"));
            this.UseGraphicPrompt = bool.Parse(this.GetNode(doc, "USE_GRAPHIC_PROMPT"));
            this.UseCopyControl = bool.Parse(this.GetNode(doc, "USE_COPY_CONTROL"));
            this.ShowFormatName = bool.Parse(this.GetNode(doc, "SHOW_FORMAT_NAME"));
        }
        catch
        {
            errMsg += "USE_SUBSTRINGS, USE_TEXT_DB, USE_QUERY_PROMPT, USE_PREVIEW_IMAGE, USE_DB_OPTIONS, " + 
                "USE_COPY_CONTROL and " +
                "USE_GRAPHIC_PROMPT must be set to True or False\n";
        }

        XmlNodeList nodeList;
        XmlNode elem;
        XmlNode elem2;
        XmlNode elem3;
        // Set default dimensions for bt image.
        try
        {
            // Each element must hold the auto flag as its first child and the size as its second;
            // a missing element or child throws and is reported through the catch.
            nodeList = doc.GetElementsByTagName("PREVIEW_HEIGHT");
            elem = nodeList.Item(0);
            elem2 = elem.ChildNodes.Item(0);
            elem3 = elem.ChildNodes.Item(1); 
            // Assigned to the fields directly, so the Height and Width setters' negative check and
            // reload flag do not apply during loading.
            m_autoHeight = bool.Parse(elem2.InnerText);
            m_height = int.Parse(elem3.InnerText);
        
            nodeList = doc.GetElementsByTagName("PREVIEW_WIDTH");
            elem = nodeList.Item(0);
            elem2 = elem.ChildNodes.Item(0);
            elem3 = elem.ChildNodes.Item(1); 
            m_autoWidth = bool.Parse(elem2.InnerText);
            m_width = int.Parse(elem3.InnerText);
        } catch
        {
            errMsg += "Preview Height and Preview Width must have a value greater than 0 and an auto that's True or False.\n";
        }
        // Printing to client printer through serial or LPT port.
        XmlNode devNode = doc.SelectSingleNode("/CONFIG/DirectPortPrinting");
        if (devNode == null)
        {
            m_comPrintingEnabled = false;
            m_lptPrintingEnabled = false;
            m_tcpPrintingEnabled = false;
        }
        else
        {
            m_comPrintingEnabled = bool.Parse(devNode.Attributes["COMEnabled"].Value);
            m_lptPrintingEnabled = bool.Parse(devNode.Attributes["LPTEnabled"].Value);
            m_tcpPrintingEnabled = bool.Parse(devNode.Attributes["TCPEnabled"].Value);
        }
        // Load server and client printer list with enabled/disabled status.
        try
        {
            // Each SERVER_PRINTER holds a name, then an enabled flag; a name repeated in the file
            // keeps its last flag because the setter replaces the entry.
            nodeList = doc.GetElementsByTagName("SERVER_PRINTER");
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                XmlNode child = node.ChildNodes.Item(0);

                string sPrinterName = child.InnerText;
                child = node.ChildNodes.Item(1);
                bool bEnabled = bool.Parse(child.InnerText);
                this.SetServerPrinterEnabled(sPrinterName, bEnabled);
            }
            // A parse error in a server printer stops that loop and also skips every client model,
            // as both lists share this try.
            nodeList = doc.GetElementsByTagName("CLIENT_MODEL");
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                XmlNode child = node.ChildNodes.Item(0);

                string sModelName = child.InnerText;
                child = node.ChildNodes.Item(1);
                bool bEnabled = bool.Parse(child.InnerText);
                this.SetClientModelEnabled(sModelName, bEnabled);
            }
        }
        catch
        {
            errMsg += "The list of server printers and client models must consist of a printer name and if it's " +
                            "enabled.\n";
        }

        // Load compatible and incompatible printer list for each client model.
        nodeList = doc.GetElementsByTagName("COMPATIBLE_MODELS");
        // Outside any try: each entry needs two children, a model name and its printer list text,
        // which is stored as is.
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode node = nodeList.Item(i);
            XmlNode child = node.ChildNodes.Item(0);

            string sModelName = child.InnerText;
            child = node.ChildNodes.Item(1);
            string sPrinterList = child.InnerText;
            this.SetCompatiblePrinters(sModelName, sPrinterList);
        }

        // Load incompatible printer list for each client model.
        nodeList = doc.GetElementsByTagName("INCOMPATIBLE_MODELS");
        // Same layout as the compatible list, filling the incompatible table instead.
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode node = nodeList.Item(i);
            XmlNode child = node.ChildNodes.Item(0);

            string sModelName = child.InnerText;
            child = node.ChildNodes.Item(1);
            string sPrinterList = child.InnerText;
            this.SetIncompatiblePrinters(sModelName, sPrinterList);
        }
        // Image is not loaded initially.
        m_bNeedsImageReload = false;
        // The setters above may have flagged an image reload, and that flag was just cleared so a
        // fresh load does not count as a change. On failure the partly read values stay in the
        // object and IsLoaded keeps its prior value.
        if (errMsg.Length > 0)
        {
            return "Error in config.xml:\n" + errMsg;
        }
        else
        {
            m_isLoaded = true;
            return "";
        }
    }
    // returns the printer node from the config file.
    public XmlNode getPrinterNode(XmlNodeList nodeList, string printerName)
    {
        // Linear search comparing the first child's text, which is the name element in all four
        // list shapes, exactly against the given name; returns the first match, or null when none
        // matches.
        for (int i = 0; i < nodeList.Count; i++)
        {
            if (nodeList.Item(i).ChildNodes.Item(0).InnerText == printerName)
            {
                return nodeList.Item(i);
            }
        }

        return null;
    }
    /// <summary>
    /// This functio is called from admin.aspx to write the admin config settings to the admin config file.
    /// </summary>
    public string Write(string sXMLFile)
    {
        // Loads the existing file rather than building a new one, so elements Write does not
        // handle are kept and only the listed values change.
        XmlDocument doc = new XmlDocument();

        doc.Load(sXMLFile);

        //the folder where all bt and bted files are stored on the server
        this.SetNode(doc, "RESOURCE_FOLDER", m_resourceFolder);
        this.SetNode(doc, "SESSION_FOLDER", m_sessionFolder);
        this.SetNode(doc, "CULTURE_ID", this.Culture);
        this.SetNode(doc, "IMAGE_TYPE", m_imageType);
        // Stored as the enum's integer, matching the int.Parse in Read.
        this.SetNode(doc, "IMAGE_COLORS", "" + (int)m_colors);
        this.SetNode(doc, "SERVER_PRINT_METHOD", "" + m_serverPrintMethod);
        this.SetNode(doc, "LAYOUT", m_layout);
        this.SetNode(doc, "NUM_COLS", "" + m_numCols);
        this.SetNode(doc, "NUM_PER_PAGE", "" + m_numPerPage);
        this.SetNode(doc, "NUM_BT_PROCESSES", "" + m_numBtProcesses);
        this.SetNode(doc, "PREVIEW_FILE", m_previewFile);
        this.SetNode(doc, "PRINTER_FILE", m_printerFile);
        this.SetNode(doc, "PDF_FILE", m_pdfFile);
        this.SetNode(doc, "SERVER", m_isServerPrintEnabled.ToString());
        this.SetNode(doc, "CLIENT", m_isClientPrintEnabled.ToString());
        this.SetNode(doc, "PDF", m_isPDFEnabled.ToString());
        this.SetNode(doc, "USE_SUBSTRINGS", this.UseSubstrings.ToString());
        this.SetNode(doc, "USE_TEXT_DB", this.UseTextDatabase.ToString());
        this.SetNode(doc, "USE_QUERY_PROMPT", this.UseQueryStrings.ToString());
        this.SetNode(doc, "USE_PREVIEW_IMAGE", this.UsePreviewImage.ToString());
        this.SetNode(doc, "USE_DB_OPTIONS", this.UseDatabaseOptions.ToString());
        this.SetNode(doc, "USE_GRAPHIC_PROMPT", this.UseGraphicPrompt.ToString());
        this.SetNode(doc, "USE_COPY_CONTROL", this.UseCopyControl.ToString());
        this.SetNode(doc, "SHOW_FORMAT_NAME", this.ShowFormatName.ToString());
        // Writes the enum name, which Read turns back into the value with Enum.Parse.
        this.SetNode(doc, "PrintClient", PrintClient.ToString());
        this.SetNode(doc, "SaveIfSerialized", m_saveIfSerialized.ToString());
        this.SetNode(doc, "SaveIfChanged", m_saveIfFormatDataChanged.ToString());
        this.SetNode(doc, "ShowPrintConfirmation", m_showPrintConfirmation.ToString());

        XmlNodeList nodeList;
        XmlNode elem, elem2, elem3;

        // Unlike values written with SetNode, these elements are not created when absent: the file
        // must already hold PREVIEW_HEIGHT and PREVIEW_WIDTH with two children each, or this
        // throws.
        nodeList = doc.GetElementsByTagName("PREVIEW_HEIGHT");
        elem = nodeList.Item(0);
        elem2 = elem.ChildNodes.Item(0);
        elem3 = elem.ChildNodes.Item(1); 
        elem2.InnerText = "" + m_autoHeight;
        elem3.InnerText = "" + m_height;
        
        nodeList = doc.GetElementsByTagName("PREVIEW_WIDTH");
        elem = nodeList.Item(0);
        elem2 = elem.ChildNodes.Item(0);
        elem3 = elem.ChildNodes.Item(1);
        elem2.InnerText = "" + m_autoWidth;
        elem3.InnerText = "" + m_width;
        
        //Write the direct port printing settings
        XmlNode devIONode = doc.SelectSingleNode("/CONFIG/DirectPortPrinting");
        // Created with empty attributes when missing, so the three assignments below always find
        // them.
        if (devIONode == null)
        {
            // create the element.
            devIONode = doc.CreateElement("DirectPortPrinting");
            doc.DocumentElement.AppendChild(devIONode);
            // create the attribute and reference the node.
            XmlAttribute attr = doc.CreateAttribute("COMEnabled");
            devIONode.Attributes.Append(attr);
            attr = doc.CreateAttribute("LPTEnabled");
            devIONode.Attributes.Append(attr);
            attr = doc.CreateAttribute("TCPEnabled");
            devIONode.Attributes.Append(attr);
        }
        // Set or create all the appropriate nodes. 
        devIONode.Attributes["COMEnabled"].Value = m_comPrintingEnabled.ToString();
        devIONode.Attributes["LPTEnabled"].Value = m_lptPrintingEnabled.ToString();
        devIONode.Attributes["TCPEnabled"].Value = m_tcpPrintingEnabled.ToString();
        // Save server printers and client models.
        nodeList = doc.GetElementsByTagName("SERVER_PRINTER");

        // For each printer in the table, updates the flag of the matching element or appends a new
        // one under the root; printers that GetServerPrinterEnabled added for unknown names are
        // written to the file here.
        IDictionaryEnumerator servPrinterEnum = m_ServerPrinters.GetEnumerator();

        while (servPrinterEnum.MoveNext())
        {
            XmlNode printerNode = getPrinterNode(nodeList, servPrinterEnum.Key.ToString());
            if (printerNode != null)
            {
                // The second child holds the flag, the same position Read takes it from.
                printerNode.ChildNodes.Item(1).InnerText = "" + (bool)servPrinterEnum.Value;
            }
            // Create the node. The printer does not already exist.
            else
            {
                printerNode = doc.CreateElement("SERVER_PRINTER");

                XmlElement newElm1 = doc.CreateElement("PRINTER_NAME");
                newElm1.InnerText = servPrinterEnum.Key.ToString();
                XmlElement newElm2 = doc.CreateElement("ENABLED");
                newElm2.InnerText = "" + (bool)servPrinterEnum.Value;

                printerNode.AppendChild(newElm1);
                printerNode.AppendChild(newElm2);

                doc.DocumentElement.AppendChild(printerNode);
            }
        }
        // Save client models
        nodeList = doc.GetElementsByTagName("CLIENT_MODEL");

        // Same merge for client models; new elements get a MODEL_NAME child, which getPrinterNode
        // matches by position just like PRINTER_NAME.
        IDictionaryEnumerator clientModelEnum = m_ClientModels.GetEnumerator();

        while (clientModelEnum.MoveNext())
        {
            XmlNode clientNode = getPrinterNode(nodeList, clientModelEnum.Key.ToString());
            if (clientNode != null)
            {
                clientNode.ChildNodes.Item(1).InnerText = "" + (bool)clientModelEnum.Value;
            }
            else
            {
                clientNode = doc.CreateElement("CLIENT_MODEL");

                XmlElement newElm1 = doc.CreateElement("MODEL_NAME");
                newElm1.InnerText = clientModelEnum.Key.ToString();
                XmlElement newElm2 = doc.CreateElement("ENABLED");
                newElm2.InnerText = "" + (bool)clientModelEnum.Value;

                clientNode.AppendChild(newElm1);
                clientNode.AppendChild(newElm2);

                doc.DocumentElement.AppendChild(clientNode);
            }
        }

        // Save compatible client models.
        nodeList = doc.GetElementsByTagName("COMPATIBLE_MODELS");

        // Printer lists are written as the stored strings, including the empty ones that
        // GetCompatiblePrinters creates for models it had not seen.
        IDictionaryEnumerator compModelEnum = m_CompatibleModels.GetEnumerator();

        while (compModelEnum.MoveNext())
        {
            XmlNode compNode = getPrinterNode(nodeList, compModelEnum.Key.ToString());
            if (compNode != null)
            {
                compNode.ChildNodes.Item(1).InnerText = "" + compModelEnum.Value;
            }
            else
            {
                compNode = doc.CreateElement("COMPATIBLE_MODELS");

                XmlElement newElm1 = doc.CreateElement("MODEL_NAME");
                newElm1.InnerText = compModelEnum.Key.ToString();
                XmlElement newElm2 = doc.CreateElement("COMPATIBLE_MODEL_NAMES");
                newElm2.InnerText = "" + compModelEnum.Value;

                compNode.AppendChild(newElm1);
                compNode.AppendChild(newElm2);

                doc.DocumentElement.AppendChild(compNode);
            }
        }

        // Save incompatible client model printers.
        nodeList = doc.GetElementsByTagName("INCOMPATIBLE_MODELS");

        // Same merge as the compatible list, with INCOMPATIBLE_MODEL_NAMES as the second child of
        // new elements.
        IDictionaryEnumerator incompModelEnum = m_IncompatibleModels.GetEnumerator();

        while (incompModelEnum.MoveNext())
        {
            XmlNode incompNode = getPrinterNode(nodeList, incompModelEnum.Key.ToString());
            if (incompNode != null)
            {
                incompNode.ChildNodes.Item(1).InnerText = "" + incompModelEnum.Value;
            }
            else
            {
                incompNode = doc.CreateElement("INCOMPATIBLE_MODELS");

                XmlElement newElm1 = doc.CreateElement("MODEL_NAME");
                newElm1.InnerText = incompModelEnum.Key.ToString();
                XmlElement newElm2 = doc.CreateElement("INCOMPATIBLE_MODEL_NAMES");
                newElm2.InnerText = "" + incompModelEnum.Value;

                incompNode.AppendChild(newElm1);
                incompNode.AppendChild(newElm2);

                doc.DocumentElement.AppendChild(incompNode);
            }
        }

        // Only the save is guarded; load failures or missing preview elements above still throw
        // out of Write.
        try
        {
            doc.Save(sXMLFile);
        }
        catch
        {
            string sErr = Resources.resource.Error_UnableToWriteAdminSettings;
            return sErr;
        }
        // Success is null here, whereas Read signals success with an empty string.
        return null;
    }
       
    /// <summary>
    /// Searches the whole document, so a tag nested at any depth counts; when several exist only
    /// the first changes, and a missing one is appended as the root's last child.
    /// </summary>
    private void SetNode(XmlDocument doc, string nodeName, string nodeVal)
    {
        XmlNodeList nodeList;
        XmlNode newNode = null;

        nodeList = doc.GetElementsByTagName(nodeName);
        if (nodeList.Count == 0)
        {
            newNode = doc.CreateElement(nodeName);
            doc.DocumentElement.AppendChild(newNode);
        }
        else
        {
            newNode = nodeList.Item(0);
        }
        newNode.InnerText = nodeVal;
    }

    /// <summary>
    /// Returns the text of the first element with the tag; Item(0) is null when none exists, so a
    /// missing element raises NullReferenceException, which Read either catches to use a default or
    /// lets through.
    /// </summary>
    private string GetNode(XmlDocument doc, string sNodeName)
    {
        XmlNodeList nodeList = doc.GetElementsByTagName(sNodeName);
        return nodeList.Item(0).InnerText;
    }
    /// <summary>
    /// The setter turns forward slashes into backslashes and adds a trailing backslash, so
    /// bt/formats becomes bt\formats\; null or empty becomes a single backslash. It always clears
    /// IsError.
    /// </summary>
    public string ResourceFolder
    {
        get
        {
            return m_resourceFolder;
        }
        set
        {
            m_resourceFolder = value;
            if (m_resourceFolder != null && m_resourceFolder.Length > 0)
            {
                m_resourceFolder.Trim(".".ToCharArray());
                m_resourceFolder = m_resourceFolder.Replace('/', '\\');
                if (!m_resourceFolder.EndsWith("\\"))
                {
                    m_resourceFolder += "\\";
                }
            }
            else
            {
                m_resourceFolder = "\\";
            }
            m_isError = false;
        }
    }
    /// <summary>
    /// Same normalization as ResourceFolder, e.g. sessions becomes sessions\.
    /// </summary>
    public string SessionFolder
    {
        get
        {
            return m_sessionFolder;
        }
        set
        {
            m_sessionFolder = value;
            if (m_sessionFolder != null && m_sessionFolder.Length > 0)
            {
                m_sessionFolder.Trim(".".ToCharArray());
                m_sessionFolder = m_sessionFolder.Replace('/', '\\');
                if (!m_sessionFolder.EndsWith("\\"))
                {
                    m_sessionFolder += "\\";
                }
            }
            else
            {
                m_sessionFolder = "\\";
            }
            m_isError = false;
        }
    }
    /// <summary>
    /// Compared upper case but stored as given, so jpg stays jpg; a change raises the reload flag
    /// even when only the letter case differs.
    /// </summary>
    public string ImageType
    {
        get
        {
            return m_imageType;
        }
        set
        {
            if(value.ToUpper() == "JPG" || value.ToUpper() == "BMP")
            {
                if (m_imageType != value)
                {
                    m_bNeedsImageReload = true;
                }
                m_imageType = value;
                m_isError = false;
            }
            else
            {
                m_isError = true;
                m_errorText = "Invalid Image Format. Valid formats are BMP and JPG.";
            }
        }
    }
    /// <summary>
    /// Any change raises NeedsImageReload; setting the same value leaves the flag as it was.
    /// </summary>
    public BarTender.BtColors ImageColors
    {
        get
        {
            return m_colors;
        }
        set
        {
            if (m_colors != value)
            {
                m_bNeedsImageReload = true;
            }
            m_colors = value;
            m_isError = false;
        }
    }
    /// <summary>
    /// not used
    /// </summary>
    public string ServerPrintingMethod
    {
        get
        {
            return m_serverPrintMethod;
        }
        set
        {
            m_serverPrintMethod = value;
            m_isError = false;
        }
    }
    /// <summary>
    /// Flags an image reload only when the value actually changes.
    /// </summary>
    public bool AutoHeight
    {
        get
        {
            return m_autoHeight;
        }
        set
        {
            if (m_autoHeight != value)
            {
                m_bNeedsImageReload = true;
            }
            m_autoHeight = value;
            m_isError = true;
        }
    }
    /// <summary>
    /// Accepts 0 or more; a negative value sets IsError with a message and returns without storing,
    /// and only a real change flags a reload.
    /// </summary>
    public int Height
    {
        get
        {
            return m_height;
        }
        set
        {
            if (value < 0) { m_isError = true; m_errorText = "Invalid preview height. Must be 0 or greater"; return; }
            if (m_height != value)
            {
                m_bNeedsImageReload = true;
            }
            m_height = value;
            m_isError = false;
        }            
    }
    /// <summary>
    /// Flags an image reload only when the value actually changes.
    /// </summary>
    public bool AutoWidth
    {
        get
        {
            return m_autoWidth;
        }
        set
        {
            if (m_autoWidth != value)
            {
                m_bNeedsImageReload = true;
            }
            m_autoWidth = value;
            m_isError = true;
        }
    }
    /// <summary>
    /// Same rules as Height: negative values are refused and kept out of the field, and only a
    /// change flags a reload.
    /// </summary>
    public int Width
    {
        get
        {
            return m_width;
        }
        set
        {
            if (value < 0) { m_isError = true; m_errorText = "Invalid preview width. Must be 0 or greater"; return; }
            if (m_width != value)
            {
                m_bNeedsImageReload = true;
            }
            m_width = value;
        
            m_isError = false;
        }            
    }
    public string PreviewFile
    {
        get
        {
            return m_previewFile;
        }
        set
        {
            m_previewFile = value;
            m_isError = false;
        }            
    }
    public string PrinterFile
    {
        get
        {
            return m_printerFile;
        }
        set
        {
            m_printerFile = value;
            m_isError = false;
        }            
    }
    public string PdfFile
    {
        get
        {
            return m_pdfFile;
        }
        set
        {
            m_pdfFile = value;
            m_isError = false;
        }            
    }
    /// <summary>
    /// Accepts free or static in any case and stores it upper case, so Free becomes FREE; anything
    /// else sets IsError and keeps the old layout.
    /// </summary>
    public string Layout
    {
        get
        {
            return m_layout;
        }
        set
        {
            if (value.ToUpper() == "FREE" || value.ToUpper() == "STATIC")
            {
                m_layout = value.ToUpper();
                m_isError = false;
            }
            else
            {
                m_isError = true;
                m_errorText = "Invalid layout format. Valid formats are Free and Static";
            }
        }
    }
    /// <summary>
    /// Values of 0 or less set IsError with a message and leave the stored count unchanged.
    /// </summary>
    public int NumCols
    {
        get
        {
            return m_numCols;
        }
        set
        {
            if (value <= 0) { m_isError = true; m_errorText = "Invalid number of columns. Must be greater than 0."; return; }
            m_numCols = value;
            m_isError = false;
        }            
    }
    public bool IsServerPrintEnabled
    {
        get
        {
            return m_isServerPrintEnabled;
        }
        set
        {
            m_isServerPrintEnabled = value;
            m_isError = false;
        }            
    }
    public bool IsClientPrintEnabled
    {
        get
        {
            return m_isClientPrintEnabled;
        }
        set
        {
            m_isClientPrintEnabled = value;
            m_isError = false;
        }            
    }
    /// <summary>
    /// True when any one of the COM, LPT or TCP port flags is on.
    /// </summary>
    public bool IsDirectPortEnabled
    {
        get
        {
            return this.COMPrintingEnabled || this.LPTPrintingEnabled || this.TCPPrintingEnabled;
        }
    }
    public bool IsPDFEnabled
    {
        get
        {
            return m_isPDFEnabled;
        }
        set
        {
            m_isPDFEnabled = value;
            m_isError = false;
        }
    }
    /// <summary>
    /// Reflects only the most recent validating setter, so it has to be read right after the
    /// assignment it is meant to check.
    /// </summary>
    public bool IsError
    {
        get
        {
            return m_isError;
        }
        
    }
    public string ErrorText
    {
        get
        {
            return m_errorText;
        }
    }
    /// <summary>
    /// Read-only; filled by Read, with a default name when the element is absent, and not saved by
    /// Write.
    /// </summary>
    public string AcrobatPrinterDriverName
    {
        get
        {
            return m_acrobatPrinterDriverName;
        }
    }
    public bool UseGraphicPrompt
    {
        get
        {
            return m_useGraphicPrompt;
        }
        set
        {
            m_useGraphicPrompt = value;
            m_isError = false;
        }
    }
    public bool UseSubstrings
    {
        get
        {
            return m_useSubstrings;
        }
        set
        {
            m_useSubstrings = value;
            m_isError = false;
        }            
    }
    public bool UseQueryStrings
    {
        get
        {
            return m_useQueryStrings;
        }
        set
        {
            m_useQueryStrings = value;
            m_isError = false;
        }            
    }
    public bool UseDatabaseOptions
    {
        get
        {
            return m_useDatabaseOptions;
        }
        set
        {
            m_useDatabaseOptions = value;
            m_isError = false;
        }            
    }
    public bool UseTextDatabase
    {
        get
        {
            return m_useTextDatabase;
        }
        set
        {
            m_useTextDatabase = value;
            m_isError = false;
        }            
    }
    public bool UsePreviewImage
    {
        get
        {
            return m_usePreview;
        }
        set
        {
            m_usePreview = value;
            m_isError = false;
        }            
    }
    public bool UseCopyControl
    {
        get
        {
            return m_useCopyControl;
        }
        set
        {
            m_useCopyControl = value;
            m_isError = false;
        }
    }
    public bool ShowFormatName
    {
        get
        {
            return m_showFormatName;
        }
        set
        {
            m_showFormatName = value;
            m_isError = false;
        }
    }
    /// <summary>
    /// Unlike the other setters this leaves IsError untouched, and an empty value is stored as is.
    /// </summary>
    public string Culture
    {
        get
        {
            return m_culture;
        }
        set { m_culture = value; }
    }
    /// <summary>
    /// Replaces any existing entry, so calling twice with the same name keeps the last flag.
    /// </summary>
    public void SetServerPrinterEnabled(string printerName, bool enabled)
    {
        if (m_ServerPrinters.ContainsKey(printerName))
        {
            m_ServerPrinters.Remove(printerName);
        }
        m_ServerPrinters.Add(printerName, enabled);
    }
    /// <summary>
    /// Every printer should have a bool in the hashtable, if one doesn't for some reason, add it 
    /// and return true so the printer will show up in the printer list if refresh printerlist is used.
    /// This will also help people to make sure their config file is set up correctly.
    /// </summary>
    public bool GetServerPrinterEnabled(string printerName)
    {
        // An unknown printer is added as enabled, so the lookup itself changes the table and the
        // next Write stores that printer in the file.
        if (!m_ServerPrinters.ContainsKey(printerName))
        {
            m_ServerPrinters.Add(printerName, true);
            //add the printer in the config file for reference and to show up in the printer file list
            return true;
        }
        else
        {
            return (bool)m_ServerPrinters[printerName];
        }
    }
    public void SetClientModelEnabled(string modelName, bool enabled)
    {
        if (m_ClientModels.ContainsKey(modelName))
        {
            m_ClientModels.Remove(modelName);
        }
        m_ClientModels.Add(modelName, enabled);
    }
    public bool GetClientModelEnabled(string modelName)
    {
        // A null name returns false before any lookup, since a Hashtable rejects null keys.
        if (modelName == null)
        {
            return false;
        }
        // An unknown model is added as enabled and reported true, and later saved by Write.
        if (!m_ClientModels.ContainsKey(modelName))
        {
            m_ClientModels.Add(modelName, true);
        }        
        return (bool)m_ClientModels[modelName];
    }
    /// <summary>
    /// False unless client or direct port printing is on; then true if any model's flag is true,
    /// and false for an empty table.
    /// </summary>
    public bool HasClientModelsEnabled
    {
        get
        {
            if (this.IsClientPrintEnabled || this.IsDirectPortEnabled)
            {
                foreach (object obj in m_ClientModels.Values)
                {
                    bool val = (bool)obj;
                    if (val) return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Counts models whether enabled or not, including those added by lookups.
    /// </summary>
    public bool HasClientPrinters
    {
        get
        {
            return m_ClientModels.Count > 0;
        }
    }
    /// <summary>
    /// Same test over the server printers, gated only by server printing.
    /// </summary>
    public bool HasServerModelsEnabled
    {
        get
        {
            if (this.IsServerPrintEnabled)
            {
                foreach (object obj in m_ServerPrinters.Values)
                {
                    bool val = (bool)obj;
                    if (val) return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// A null name gives an empty list without touching the table; an unknown model gets an empty
    /// entry, which Write later saves.
    /// </summary>
    public string GetCompatiblePrinters(string modelName)
    {
        if (modelName == null)
        {
            return "";
        }
        if (!m_CompatibleModels.ContainsKey(modelName))
        {
            m_CompatibleModels.Add(modelName, "");
        }
        return m_CompatibleModels[modelName].ToString();
    }
    /// <summary>
    /// Overwrites the stored list; Read calls this for each COMPATIBLE_MODELS element, so a model
    /// repeated in the file keeps its last list.
    /// </summary>
    public void SetCompatiblePrinters(string modelName, string printerList)
    {
        if (m_CompatibleModels.ContainsKey(modelName))
        {
            m_CompatibleModels.Remove(modelName);
        }
        m_CompatibleModels.Add(modelName, printerList);
    }
    /// <summary>
    /// Mirrors GetCompatiblePrinters for the incompatible table, with the same null and
    /// unknown-model handling.
    /// </summary>
    public string GetIncompatiblePrinters(string modelName)
    {
        if (modelName == null)
        {
            return "";
        }
        if (!m_IncompatibleModels.ContainsKey(modelName))
        {
            m_IncompatibleModels.Add(modelName, "");
        }
        
        return m_IncompatibleModels[modelName].ToString();
    }
    public void SetIncompatiblePrinters(string modelName, string printerList)
    {
        if (m_IncompatibleModels.ContainsKey(modelName))
        {
            m_IncompatibleModels.Remove(modelName);
        }
        m_IncompatibleModels.Add(modelName, printerList);
    }
	/// <summary>
	/// The three port flags have no checks and together drive IsDirectPortEnabled and, through it,
	/// HasClientModelsEnabled.
	/// </summary>
	public bool COMPrintingEnabled
	{
        get { return m_comPrintingEnabled; }
        set { m_comPrintingEnabled = value; }
	}
	public bool LPTPrintingEnabled
	{
        get { return m_lptPrintingEnabled; }
        set { m_lptPrintingEnabled = value; }
	}
	public bool TCPPrintingEnabled
	{
        get { return m_tcpPrintingEnabled; }
        set { m_tcpPrintingEnabled = value; }
	}
	/// <summary>
	/// Set only by a Read that finds no errors; nothing in the class clears it afterwards.
	/// </summary>
	public bool IsLoaded
	{
	    get
        {
            return m_isLoaded;
        }
	}
	public int NumPerPage
	{
		get
		{
			return m_numPerPage;
		}
		set
		{
			// Values of 0 or less set IsError with a message and leave the stored count unchanged.
			if (value <= 0) { m_isError = true; m_errorText = "Invalid number of formats per page. Must be greater than 0."; return; }
			m_numPerPage = value;
			m_isError = false;
		}            
	}
	/// <summary>
	/// Raised by image-related setters when their value changes and cleared at the end of Read;
	/// callers can also set it directly.
	/// </summary>
	public bool NeedsImageReload
	{
		get
		{
			return m_bNeedsImageReload;
		}
		set
		{
			m_bNeedsImageReload = value;
		}
	}
	public int NumBtProcesses
	{
		get
		{
			return m_numBtProcesses;
		}
		// Stores any value as given, including zero or negative; the at-least-one rule is applied
		// only in Read.
		set
		{
			m_numBtProcesses = value;
		}
	}
	public PrintClientType PrintClient
	{
		get
		{
			return m_printClient;
		}
		set
		{
			m_printClient = value;
		}
	}
	/// <summary>
	/// These flags have no setter checks; Write saves them under SaveIfSerialized, SaveIfChanged
	/// and ShowPrintConfirmation.
	/// </summary>
	public bool SaveIfSerialized
	{
		get
		{
			return m_saveIfSerialized;
		}
		set
		{
			m_saveIfSerialized = value;
		}
	}
	public bool SaveIfChanged
	{
		get
		{
			return m_saveIfFormatDataChanged;
		}
		set
		{
			m_saveIfFormatDataChanged = value;
		}
	}
	public bool ShowPrintConfirmation
	{
		get
		{
			return m_showPrintConfirmation;
		}
		set
		{  
			m_showPrintConfirmation = value;
		}
	}
}
