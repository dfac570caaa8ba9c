namespace BatchMaker
{
    using System.Drawing;
    using Seagull.BarTender.Print;

    /// <summary>
    /// One entry of the formats list: a print command of the script, the label format file it
    /// names, and what was read from that format (its data, once loaded, and its thumbnail).
    /// </summary>
    public class CommandItem
    {
        private string m_fileName;
        private LabelFormat m_labelFormat;
        private bool m_labelFormatDataLoaded;

        public CommandItem(string fileName, XmlScriptCommandPrint printCommand)
        {
            m_fileName = fileName;
            PrintCommand = printCommand;
        }

        public XmlScriptCommandPrint PrintCommand { get; private set; }

        public Image Thumbnail { get; set; }

        /// <summary>The label format file; a new name drops the data read from the old one.</summary>
        public string FileName
        {
            get { return m_fileName; }
            set
            {
                if (m_fileName != value)
                {
                    m_fileName = value;
                    m_labelFormat = null;
                    m_labelFormatDataLoaded = false;
                }
            }
        }

        /// <summary>The format's data; setting it, even to null after a failed read, marks it loaded.</summary>
        public LabelFormat LabelFormat
        {
            get { return m_labelFormat; }
            set
            {
                m_labelFormat = value;
                m_labelFormatDataLoaded = true;
            }
        }

        public bool LabelFormatDataLoaded
        {
            get { return m_labelFormatDataLoaded; }
        }

        public SubStrings SubStrings
        {
            get { return m_labelFormat != null ? m_labelFormat.SubStrings : null; }
        }

        public QueryPrompts QueryPrompts
        {
            get { return m_labelFormat != null ? m_labelFormat.QueryPrompts : null; }
        }

        public override string ToString()
        {
            return m_fileName ?? string.Empty;
        }
    }
}
