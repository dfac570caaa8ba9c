using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using BarTender;
using System.Web;
using System.IO;

/// <summary>
/// Contains all format data that can be changed by the user at print time.<br />
/// Also updates a format with that data and exports preview images.
/// </summary>
public class FormatData
{
    private BarTender.Format m_btFormat;

    private string[] m_substrings;
        /// <summary>
        /// Gets the format substrings as of the time Update() was called.
        /// </summary>
    public string[] Substrings
        { get { return m_substrings; } }
    private string[] m_oldSubstrings;

    private string[] m_substringNames;
        /// <summary>
        /// Gets the format substring names as of the time Update() was called.
        /// </summary>
    public string[] SubstringNames
        { get { return m_substringNames; } }

    private Hashtable m_promptObjects;

    private string m_sPromptString;
        /// <summary>
        /// Gets the format prompt string as of the time Update() was called
        /// </summary>
    public string PromptString
        { get { return m_sPromptString; } }
    
    private int m_nNumCopies;
    private int m_nNumSerialized;
    private bool m_supportsIdentical = false;
    private bool m_supportsSerialized = false;
    /// <summary>
    /// Gets a boolean that specifies whether the format supports serialized copies or not.
    /// </summary>
    public bool SupportsSerializedCopies
        { get { return m_supportsSerialized; } }
    /// <summary>
    /// Gets a boolean that specifies whether the format supports identical copies or not.
    /// </summary>
    public bool SupportsIdenticalCopies
        { get { return m_supportsIdentical; } }
    /// <summary>
    /// Gets or sets the copies of expanded serialized copies.
    /// </summary>
    public int NumCopies
    {
        get { return m_nNumCopies; }
        set
        {
            if (SupportsIdenticalCopies)
            {
                m_nNumCopies = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets the number of serialized copies.
    /// </summary>
    public int SerializedCopies
    {
        get { return m_nNumSerialized; }
        set
        {
            if (SupportsSerializedCopies)
            {
                m_nNumSerialized = value;
            }
        }
    }

    private string[] m_sTextDatabases;
    /// <summary>
    /// Gets the text database files.
    /// </summary>
    /// This should be in the same order as TextDatabaseNames.
    public string[] TextDatabases
        { get { return m_sTextDatabases; } }

    private string[] m_sTextDatabaseNames;
    /// <summary>
    /// Gets the name of all TextDatabases.
    /// </summary>
    public string[] TextDatabaseNames
        { get { return m_sTextDatabaseNames; } }

    private string[] m_queryPrompts;
    /// <summary>
    /// Gets the query prompt strings
    /// </summary>
    public string[] QueryPrompts
        { get { return m_queryPrompts; } }

    private string[] m_queryPromptNames;
    /// <summary>
    /// Gets the names of all query prompts.
    /// </summary>
    public string[] QueryPromptNames
        { get { return m_queryPromptNames; } }

    private string m_queryPromptXML;
    public string QueryPromptXML
        { get { return m_queryPromptXML; } }

    private bool m_bUseDatabase;
    public bool UseDatabase
        { get { return m_bUseDatabase; } set { m_bUseDatabase = value; } }

    private int m_nNumDatabases;
    public int NumDatabases
        { get { return m_nNumDatabases; } }

    private string m_sRecordRange;
    public string RecordRange
        { get { return m_sRecordRange; } set { m_sRecordRange = value; } }

    private bool m_bSelectRecordsAtPrint;
    public bool SelectRecordsAtPrint
        { get { return m_bSelectRecordsAtPrint; } set { m_bSelectRecordsAtPrint = value; } }

    private string m_sPrinterName;
    public string PrinterName
        { get { return m_sPrinterName; } set { m_sPrinterName = value; } }

    private bool m_dataChanged;
    /// <summary>
    /// Gets or sets whether the data has changed since the last preview export.
    /// </summary>
    public bool DataChanged
    {
        get { return m_dataChanged; }
        set { m_dataChanged = value; }
    }

    /// <summary>
    /// Sets the value of a prompt object and marks the data as changed if the value differs.
    /// </summary>
    public void SetPrompt(string objectName, string value)
    {
        // A prompt seen for the first time, or a different value for a known prompt, marks the
        // data as changed.
        if (!m_promptObjects.Contains(objectName) || !m_promptObjects[objectName].Equals(value))
        {
            m_dataChanged = true;
        }
        m_promptObjects[objectName] = value;
    }

    private List<Minimum> m_minimums = new List<Minimum>();

    public FormatData()
    {
        bIsInit = false;
        m_promptObjects = new Hashtable();
    }

    /// <summary>
    /// Updates this class with information from the given format
    /// that was opened up on the specified server.
    /// </summary>
    public void Update(BarTender.Format btFormat, Config config)
    {
        // Update writes the user's stored values into the format first and only then reads
        // everything back, so each refresh reflects what BarTender accepted. On the first call
        // bIsInit is false, so nothing is written and the fields are only filled from the format.
        m_btFormat = btFormat;

        // set old substrings to current substrings
        if (m_oldSubstrings == null)
        {
            m_oldSubstrings = new string[m_btFormat.NamedSubStrings.Count];
        }
        // This snapshot lets UpdateSubstrings tell whether BarTender itself changed a substring
        // since the last call. The array is sized once, on the first call, and is reused after
        // that.
        for (int i = 0; i < m_oldSubstrings.Length; i++)
        {
            m_oldSubstrings[i] = m_btFormat.NamedSubStrings.GetSubString(i + 1).Value;
        }

        if (bIsInit)
        {
            // Copy Control Data
            UpdateCopyControl(config);
            // Query Prompt data
            UpdateQueryPrompts(config);
            // Text Database data
            UpdateDatabases(config);
            // Other Database options
            UpdateDatabaseOptions(config);
            // Prompt Data
            UpdatePrompt(config);
            // Substring Data
            UpdateSubstrings(config);

            // The printer is applied last, after the data writes. Line 210 then reads it back,
            // because the format may not keep the requested name.
            m_btFormat.Printer = m_sPrinterName;
        }

        this.UpdateFromBarTender(config);

        this.m_sPrinterName = btFormat.Printer;
    }

    /// <summary>
    /// Exports a .png image of the current format using the next temporary file chosen.
    /// </summary>
    public void ExportPreview(Config config)
    {
        // An empty next file name skips the export. If the name was never set (null), the export
        // still runs.
        if (m_nextPreviewFileName != "")
        {
            m_previewFileName = m_nextPreviewFileName;
            m_btFormat.EnablePrompting = false;
            // Delete the File if it exists
            if (m_previewFileName != null)
            {
                if (System.IO.File.Exists(m_previewFileName))
                    System.IO.File.Delete(m_previewFileName);
            }
            // The preview always shows the first record.
            m_btFormat.ViewRecordNavigator.Enabled = true;
            m_btFormat.ViewRecordNavigator.CurrentRecord = 1;
            m_btFormat.ExportToFile(m_previewFileName, config.ImageType, config.ImageColors, BtResolution.btFormatResolution, BtSaveOptions.btDoNotSaveChanges);
            // A successful export clears the changed flag until the next edit.
            m_dataChanged = false;
        }
    }

    /// <summary>
    /// Resets the print properties to where they were at the construction of this object
    /// </summary>
    public void ResetOriginalPrintProperties(BarTender.Format btFormat)
    {
        m_btFormat.EnablePrompting = m_originalEnablePromptingFlag;
        m_btFormat.PrintToFile = m_originalPrintToFileFlag;
        m_btFormat.PrinterFile = m_originalPrinterFile;
    }

    /// <summary>
    /// Check minimums agains prompts/query prompts
    /// If a minimum fails, set failedData param and returns the associated Minimum
    /// </summary>
    public Minimum CheckMinimums(out string failedData)
    {
        if (m_minimums.Count == 0)
        {
            failedData = null;
            return null;
        }

        foreach (Minimum m in m_minimums)
        {
            switch(m.ControlType)
            {
                case Minimum.ControlTypeOptions.Prompt:
                    // A prompt name with no stored value is treated as empty.
                    string promptValue = m_promptObjects[m.BTName] == null ? String.Empty : m_promptObjects[m.BTName].ToString();
                    if (promptValue.Length < m.CharacterCount)
                    {
                        failedData = promptValue;
                        return m;
                    }
                    break;
                case Minimum.ControlTypeOptions.QueryPrompt:
                    int i = 0;
                    // Query prompt names and values share the same index.
                    foreach (string s in m_queryPromptNames)
                    {
                        if (s == m.BTName)
                        {  
                            if (m_queryPrompts[i].Length < m.CharacterCount)
                            {
                                failedData = m_queryPrompts[i];
                                return m;
                            }
                        }
                        ++i;
                    }
                    break;
            }
        }

        failedData = null;
        return null;
    }

    
    private void UpdateFromBarTender(Config config)
    {
        this.m_supportsIdentical = m_btFormat.SupportsSetIdenticalCopies;
        // Support flags have to be set before these assignments, since the NumCopies and
        // SerializedCopies setters drop the value when the format lacks support.
        this.NumCopies = m_btFormat.IdenticalCopiesOfLabel;
        this.m_supportsSerialized = m_btFormat.SupportsSetSerializedCopies;
        this.SerializedCopies = m_btFormat.NumberSerializedLabels;

        this.m_originalEnablePromptingFlag = m_btFormat.EnablePrompting;
        this.m_originalPrintToFileFlag = m_btFormat.PrintToFile;
        this.m_originalPrinterFile = m_btFormat.PrinterFile;

        if (m_queryPrompts == null)
        {
            m_queryPrompts = new string[m_btFormat.Databases.QueryPrompts.Count];
            m_queryPromptNames = new string[m_btFormat.Databases.QueryPrompts.Count];
        }
        for (int i = 0; i < m_queryPrompts.Length; i++)
        {
            if (!bIsInit)
            {
                // On the first load, query prompts start from their default replies. After that
                // they take the current values, so user edits are kept.
                m_queryPrompts[i] = m_btFormat.Databases.QueryPrompts.GetQueryPrompt(i + 1).DefaultReply;
            }
            else
            {
                m_queryPrompts[i] = m_btFormat.Databases.QueryPrompts.GetQueryPrompt(i + 1).Value;
            }
            m_queryPromptNames[i] = m_btFormat.Databases.QueryPrompts.GetQueryPrompt(i + 1).Name;
        }
        m_queryPromptXML = m_btFormat.Databases.QueryPrompts.ExportToXML();

        m_sPromptString = m_btFormat.ExportPromptToXML(null);

        // The text database arrays are sized once, from how many text-file databases the format
        // has. Later refreshes fill the same slots in the same order as UpdateDatabases walks
        // them.
        if (m_sTextDatabases == null)
        {
            int nNumTextDatabases = 0;
            for (int i = 0; i < m_btFormat.Databases.Count; i++)
            {
                if (m_btFormat.Databases.GetDatabase(i + 1).Type == BtInputDataFile.btTextFile)
                {
                    nNumTextDatabases++;
                }
            }
            m_sTextDatabases = new string[nNumTextDatabases];
            m_sTextDatabaseNames = new string[nNumTextDatabases];
        }
        int nDatabaseNumber = 0;
        for (int i = 0; i < m_btFormat.Databases.Count; i++)
        {
            if (m_btFormat.Databases.GetDatabase(i + 1).Type == BtInputDataFile.btTextFile)
            {
                m_sTextDatabases[nDatabaseNumber] = m_btFormat.Databases.GetDatabase(i + 1).TextFile.FileName;
                m_sTextDatabaseNames[nDatabaseNumber] = m_btFormat.Databases.GetDatabase(i + 1).Name; 
                nDatabaseNumber++;
            }
        }
        this.m_nNumDatabases = m_btFormat.Databases.Count;
        this.m_bUseDatabase = m_btFormat.UseDatabase;
        this.m_sRecordRange = m_btFormat.RecordRange;

        if (m_substrings == null)
        {
            m_substrings = new string[m_btFormat.NamedSubStrings.Count];
            m_substringNames = new string[m_btFormat.NamedSubStrings.Count];
        }
        for (int i = 0; i < m_substrings.Length; i++)
        {
            m_substrings[i] = m_btFormat.NamedSubStrings.GetSubString(i + 1).Value;
            m_substringNames[i] = m_btFormat.NamedSubStrings.GetSubString(i + 1).Name;
        }

        // Minimums are rebuilt from the prompt XML just exported, so they always match the current
        // controls.
        LoadMinimums();

        // Once this flag is set, later Update calls push user data back into the format.
        bIsInit = true;
    }

    private void LoadMinimums()
    {
        m_minimums.Clear();

        if (!String.IsNullOrEmpty(m_sPromptString))
        {
            XmlDocument doc = new XmlDocument();
            StringReader reader = new StringReader(m_sPromptString);
            doc.Load(reader);
            XmlNodeList controlNodes = doc.SelectNodes("//EDITBOX | //LISTBOX | //DROPDOWN | //RADIOBUTTONGROUP | //CHECKBOX");
            int promptCount = 0;
            foreach (XmlNode n in controlNodes)
            {
                // control name in bartender, same name used to get prompt from format's PromptNames property
                XmlNode nameNode = n.SelectSingleNode(".//NAME");
                string controlNameBT = nameNode.InnerText;

                // unique control name, used to set control's "name" attribute
                string controlNameSystem = "prompt" + "prompt" + "Control" + (promptCount++).ToString();

                AddMinimumFromNodeIfValid(n, controlNameBT, controlNameSystem, Minimum.ControlTypeOptions.Prompt);
            }
        }

        if (!String.IsNullOrEmpty(m_queryPromptXML))
        {
            XmlDocument doc = new XmlDocument();
            StringReader reader = new StringReader(m_queryPromptXML);
            doc.Load(reader);
            XmlNodeList controlNodes = doc.SelectNodes("//QueryPrompt");
            foreach (XmlNode n in controlNodes)
            {
                // control name in bartender, same name used to get query prompt from format
                string controlNameBT = n.Attributes["Name"].Value;
                // control name system is the same as its bt name
                string controlNameSystem = controlNameBT;

                AddMinimumFromNodeIfValid(n, controlNameBT, controlNameSystem, Minimum.ControlTypeOptions.QueryPrompt);
            }
        }
    }

    private void AddMinimumFromNodeIfValid(XmlNode node, string name, string controlName, Minimum.ControlTypeOptions controlType)
    {
        XmlNode minimumNode = node.SelectSingleNode("Minimum");
        if (minimumNode == null)
            return;

        XmlNode enabledNode = minimumNode.Attributes["Enabled"];
        if (enabledNode == null)
            enabledNode = minimumNode.Attributes["enabled"];

        // A Minimum element is used only when it is enabled, warns, and has a positive character
        // count.
        if (enabledNode.Value == "true")
        {
            XmlNode warn = minimumNode.SelectSingleNode("Warn");
            if (warn.InnerText == "true")
            {
                XmlNode consec = minimumNode.SelectSingleNode("CharacterCount");
                int iConsec = 0;
                // A count that can't be parsed stays 0, so that minimum is skipped.
                Int32.TryParse(consec.InnerText, out iConsec);
                if (iConsec > 0)
                {
                    XmlNode pad = minimumNode.SelectSingleNode("PadSide");
                    XmlNode padchar = minimumNode.SelectSingleNode("PadCharacters");
                    Minimum.PadSideOptions ePad = (Minimum.PadSideOptions)Enum.Parse(typeof(Minimum.PadSideOptions), pad.InnerText, true);

                    // Only the first pad character is used. For example, PadCharacters "0" gives
                    // the pad character '0'.
                    Minimum m = new Minimum(ePad, padchar.InnerText.ToCharArray()[0], iConsec, controlType, name, controlName);

                    m_minimums.Add(m);
                }
            }
        }
    }

    private void UpdatePrompt(Config config)
    {
        if (config.UseGraphicPrompt)
        {
            string sCustomValueString = String.Empty;
            // Record separator characters split name and value pairs. For example, a=1 and b=2
            // become "a" RS "1" RS "b" RS "2" RS.
            string sCharDelimString = "\x1E" /*ASCII RS*/;

            foreach (DictionaryEntry i in this.m_promptObjects)
            {
                sCustomValueString += i.Key.ToString() + sCharDelimString + i.Value.ToString() + sCharDelimString;
            }

            try
            {
                // Errors from SetPrompts are ignored, so the remaining updates still run.
                m_btFormat.SetPrompts(sCustomValueString, sCharDelimString);
            }
            catch (Exception) { }
        }
    }

    private void UpdateCopyControl(Config config)
    {
        if (config.UseCopyControl)
        {
            this.m_supportsIdentical = m_btFormat.SupportsSetIdenticalCopies;
            this.m_supportsSerialized = m_btFormat.SupportsSetSerializedCopies;
            if (this.m_supportsIdentical)
            {
                m_btFormat.IdenticalCopiesOfLabel = m_nNumCopies;
            }
            if (this.m_supportsSerialized)
            {
                m_btFormat.NumberSerializedLabels = m_nNumSerialized;
            }
        }
        else
        {
            // With copy control off, both flags are cleared, so the copy setters ignore any values
            // until the next refresh.
            m_supportsIdentical = false;
            m_supportsSerialized = false;
        }
    }

    private void UpdateQueryPrompts(Config config)
    {
        if (config.UseQueryStrings)
        {
            for (int i = 0; i < this.m_queryPrompts.Length; i++)
            {
                string queryPrompt = m_btFormat.Databases.QueryPrompts.GetQueryPrompt(i + 1).Value;
                if (queryPrompt != m_queryPrompts[i])
                {
                    m_btFormat.Databases.QueryPrompts.GetQueryPrompt(i + 1).Value = m_queryPrompts[i];
                    m_dataChanged = true;
                }
            }
        }
    }

    private void UpdateDatabases(Config config)
    {
        if (config.UseTextDatabase)
        {
            int btDatabaseNumber = 0;
            int fileDatabaseNumber = 0;
            for (; btDatabaseNumber < m_btFormat.Databases.Count; btDatabaseNumber++)
            {
                Database btDatabase = m_btFormat.Databases.GetDatabase(btDatabaseNumber + 1);
                if (btDatabase.Type == BtInputDataFile.btTextFile)
                {
                    // The Nth text-file database gets the Nth entry of TextDatabases. Non-text
                    // databases don't advance the index.
                    btDatabase.TextFile.FileName = m_sTextDatabases[fileDatabaseNumber];
                    fileDatabaseNumber++;
                }
            }
        }
    }

    private void UpdateDatabaseOptions(Config config)
    {
        if (config.UseDatabaseOptions)
        {
            m_btFormat.UseDatabase = this.UseDatabase;
            m_btFormat.RecordRange = this.RecordRange;
        }
    }

    private void UpdateSubstrings(Config config)
    {
        if (config.UseSubstrings)
        {
            for (int i = 0; i < m_substrings.Length; i++)
            {
                string oldSubstring = m_btFormat.NamedSubStrings.GetSubString(i + 1).Value;
                // A user value is applied only if BarTender has not changed the substring since
                // the snapshot, so the format's own changes are not overwritten.
                if (oldSubstring == m_oldSubstrings[i])
                {
                    SubString sub = m_btFormat.NamedSubStrings.GetSubString(i + 1);
                    if (sub.Value != m_substrings[i])
                    {
                        m_btFormat.NamedSubStrings.GetSubString(i + 1).Value = m_substrings[i];
                        m_dataChanged = true;
                    }
                }
            }
        }
    }

    private string m_previewFileName;
        /// <summary>
        /// Gets the file name of the .png image that represents this format.
        /// </summary>
        public string PreviewFileName
            { get { return m_previewFileName; } }
    private string m_nextPreviewFileName;
        /// <summary>
        /// Sets the temporary file name of the .png image that will be the next file exported.
        /// </summary>
        public string NextPreviewFileName
            { set { m_nextPreviewFileName = value; } }

        /// <summary>
        /// Gets whether this instance is required to export a preview image from its settings.
        /// </summary>
        public bool NeedsPreviewUpdate
        {
            // Only the first export is forced here. DataChanged tracks later edits.
            get { return String.IsNullOrEmpty(m_previewFileName); }
        }


    bool m_originalEnablePromptingFlag;
    bool m_originalPrintToFileFlag;
    string m_originalPrinterFile;

    bool bIsInit;
}
