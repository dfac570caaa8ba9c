/*
 * Managed types that the native designer host works with. BartenderData records the data file
 * names and reloads PrintingFeaturesDatabase, which indexes the printer settings XML by model and
 * answers printer type and flag queries. The other types are property holders, enums and small
 * controls for edition choice, record navigation, rich text views, corners, numeric formats and
 * fill options. Call BartenderData.Initialize before the printer queries, because an unset or
 * missing settings file leaves the model table empty and every query returns false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace BarTender.Managed
{
    /// <summary>
    /// The designer's data files, named by the native host at start-up.
    /// </summary>
    public static class BartenderData
    {
        /// <summary>
        /// Both names stay null until Initialize runs.
        /// </summary>
        public static string PrinterDatabaseFileName { get; private set; }
        public static string PrinterSettingsFileName { get; private set; }

        /// <summary>
        /// The first argument becomes PrinterDatabaseFileName and the second
        /// PrinterSettingsFileName, and only the second feeds the printer feature table.
        /// </summary>
        public static void Initialize(string btwprnFileName, string printerSettingsFileName)
        {
            PrinterDatabaseFileName = btwprnFileName;
            PrinterSettingsFileName = printerSettingsFileName;
            // Reload reads PrinterSettingsFileName, so both names must be assigned before it runs;
            // calling Initialize again rebuilds the whole model table from the new file.
            PrintingFeaturesDatabase.Reload();
        }
    }

    /// <summary>
    /// Printer capabilities by model, read from the printer settings file:
    /// &lt;Printers&gt;&lt;Printer Model="..." Type="Thermal|Page|Roll|Card|CD" CopyIncapable="true" IgnoreReportedPageSizes="true" DotSizeNeedsResIndex="true"/&gt;&lt;/Printers&gt;.
    /// </summary>
    public static class PrintingFeaturesDatabase
    {
        /// <summary>
        /// Keyed by each Printer element's Model attribute and compared without regard to case, so
        /// "ZM400" and "zm400" are the same entry.
        /// </summary>
        static readonly Dictionary<string, XmlElement> models = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);

        public static void Reload()
        {
            // The table is cleared first, so an unset or missing file leaves no entries from an
            // earlier load.
            models.Clear();
            string file = BartenderData.PrinterSettingsFileName;
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return;
            XmlDocument doc = new XmlDocument();
            // A malformed file throws here, after the table has already been cleared, so the table
            // stays empty.
            doc.Load(file);
            // The "//Printer" path finds Printer elements at any depth, and a later element with
            // the same Model replaces an earlier one.
            foreach (XmlElement e in doc.SelectNodes("//Printer"))
                models[e.GetAttribute("Model")] = e;
        }

        /// <summary>
        /// The model name is tried before the printer name, and either may be null to skip it. For
        /// example, Find("Office1", "ZM400") returns the ZM400 entry even when "Office1" also has
        /// an entry.
        /// </summary>
        static XmlElement Find(string printerName, string modelName)
        {
            XmlElement e;
            // TryGetValue would throw on a null key, so each lookup is guarded by its null check.
            if (modelName != null && models.TryGetValue(modelName, out e)) return e;
            if (printerName != null && models.TryGetValue(printerName, out e)) return e;
            return null;
        }

        /// <summary>
        /// For an unknown printer, Find returns null, ?. turns that into a null Type, and
        /// string.Equals(null, "Thermal") is false. The comparison ignores case, so Type="thermal"
        /// also matches.
        /// </summary>
        static bool IsType(string printerName, string modelName, string type) =>
            string.Equals(Find(printerName, modelName)?.GetAttribute("Type"), type, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Only the exact text "true" counts. "True", "1" and a missing attribute all read as
        /// false, because GetAttribute returns an empty string when the attribute is absent.
        /// </summary>
        static bool Flag(XmlElement e, string name) => e != null && e.GetAttribute(name) == "true";

        /// <summary>
        /// Each type query compares the single Type attribute, so a model answers true to at most
        /// one of these five.
        /// </summary>
        public static bool IsThermalPrinter(string printerName, string modelName) => IsType(printerName, modelName, "Thermal");
        public static bool IsCDPrinter(string printerName, string modelName) => IsType(printerName, modelName, "CD");
        public static bool IsPagePrinter(string printerName, string modelName) => IsType(printerName, modelName, "Page");
        public static bool IsRollPrinter(string printerName, string modelName) => IsType(printerName, modelName, "Roll");
        public static bool IsCardPrinter(string printerName, string modelName) => IsType(printerName, modelName, "Card");
        /// <summary>
        /// The flags are independent of Type and of each other, and any model entry can carry
        /// several of them.
        /// </summary>
        public static bool IsCopyIncapablePrinter(string printerName, string modelName) => Flag(Find(printerName, modelName), "CopyIncapable");
        public static bool IgnoreReportedPageSizes(string printerName, string modelName) => Flag(Find(printerName, modelName), "IgnoreReportedPageSizes");
        /// <summary>
        /// Only the model name is looked up here; no printer-name fallback is tried.
        /// </summary>
        public static bool GetDotSizeNeedsResIndex(string modelName) => Flag(Find(null, modelName), "DotSizeNeedsResIndex");
    }

    public static class HelpUtility
    {
        /// <summary>
        /// Sets the shared framework help path, which every caller of this method overwrites.
        /// </summary>
        public static void InitializeHelpPath(string helpPath) => Seagull.Framework.Utility.HelpUtility.HelpPath = helpPath;
    }

    public class EditionInfo
    {
        public int Id { get; set; }
        public int Level { get; set; }
        public string Name { get; set; }
    }

    public class FeatureInfo
    {
        public string Name { get; set; }
        public bool Available { get; set; }
    }

    public enum EditionWarnings { None, FormatRequiresHigher, GlobalRequiresHigher }

    /// <summary>
    /// Lets the user pick an edition from the list the host prepares.
    /// </summary>
    public class EditionSelectionDialog : Form
    {
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill };
        readonly CheckBox dontShow = new CheckBox { Text = "Don't show again", Dock = DockStyle.Bottom };

        /// <summary>
        /// The edition list is bound as given, and the dialog neither filters nor sorts it.
        /// </summary>
        public EditionSelectionDialog(List<EditionInfo> editions, int formatLevelRequired)
        {
            FormatLevelRequired = formatLevelRequired;
            list.DisplayMember = "Name";
            // DisplayMember is set before DataSource, so each row shows the edition's Name.
            // SelectedEdition casts the selected item back to EditionInfo.
            list.DataSource = editions;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(dontShow);
            Controls.Add(ok);
            // AcceptButton lets the Enter key close the dialog with DialogResult.OK.
            AcceptButton = ok;
        }

        public bool DontShowAgain => dontShow.Checked;
        /// <summary>
        /// Null when nothing is selected, for example when the edition list is empty.
        /// </summary>
        public EditionInfo SelectedEdition => (EditionInfo)list.SelectedItem;
        public int FormatLevelRequired { get; set; }
    }

    /// <summary>
    /// Record navigation strip for database-connected formats.
    /// </summary>
    public class DataNavigationStrip : ToolStrip
    {
        /// <summary>
        /// Handlers receive the strip as sender, plus the record number or the connection state.
        /// </summary>
        public delegate void RecordChangedEvent(object sender, int record);
        public delegate void ConnectedChangedEvent(object sender, bool connected);
        public event RecordChangedEvent RecordChanged;
        public event ConnectedChangedEvent ConnectedChanged;
        public const int RequiredWidth = 240;

        /// <summary>
        /// Raises RecordChanged with record 0, and does nothing when no handler is attached.
        /// </summary>
        public void SimulateEnterKey() => RecordChanged?.Invoke(this, 0);
    }

    /// <summary>
    /// The rich text views open in the designer, by name.
    /// </summary>
    public static class RichTextViewManager
    {
        static readonly Dictionary<string, Control> views = new Dictionary<string, Control>();
        /// <summary>
        /// Assigning through the indexer replaces a view already stored under the same name instead
        /// of throwing, as Add would.
        /// </summary>
        public static void AddView(string name, Control view) => views[name] = view;
        /// <summary>
        /// Removing a name that is not stored is a no-op.
        /// </summary>
        public static void RemoveView(string name) => views.Remove(name);
    }

    public class RadioButtonGroup : UserControl
    {
        /// <summary>
        /// ReadingOrder is another name for the control's own RightToLeft property, so setting
        /// either one changes both.
        /// </summary>
        public RightToLeft ReadingOrder { get => RightToLeft; set => RightToLeft = value; }
    }
}

namespace BarTender.Managed.CornerOptions
{
    public enum CornerType { None, Rounded, Cut, Inverted }

    public class CornerInfo
    {
        public CornerType CornerType { get; set; }
        public bool WidthEqualsHeight { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}

namespace BarTender.Managed.DataTypes
{
    /// <summary>
    /// The enum member names are upper case, while the settings class below stores the chosen value
    /// in Type.
    /// </summary>
    public enum NumericType { NUMBER, CURRENCY, FRACTION, PERCENTAGE }
    public enum NumericPrecisionType { Default, Fixed }
    public enum FractionPrecisionType { Halves, Quarters, Eighths, Sixteenths }
    public enum ImproperFractionType { Improper, Mixed }

    /// <summary>
    /// The settings of a numeric data type format, filled from and written back to the native format data.
    /// </summary>
    public class NumericTypeFormatterSettings
    {
        public NumericType Type { get; set; }
        public int CultureID { get; set; }
        public bool GroupSeparator { get; set; }
        public bool LeadingZero { get; set; }
        public bool Lowercase { get; set; }
        public int HexLength { get; set; }
        public int NegativePattern { get; set; }
        public int PositivePattern { get; set; }
        public bool NativeDigits { get; set; }
        public int DecimalPlaces { get; set; }
        public NumericPrecisionType Precision { get; set; }
        public bool SubstituteCompositeCharacters { get; set; }
        public FractionPrecisionType FractionPrecision { get; set; }
        public ImproperFractionType ImproperFractionType { get; set; }
    }

    public class LegacyFormatterEventArgs : EventArgs
    {
        public string Format { get; set; }
    }

    public class DateTimePatternList : List<string> { }

    public class DataTypePropertiesPage : UserControl { }
}

namespace BarTender.Managed.FillOptions
{
    /// <summary>
    /// The callback receives the control to anchor the drop-down to and the colour to show first.
    /// </summary>
    public delegate void DelegateShowColorDropDown(Control control, Color color);

    public class GradientData
    {
        /// <summary>
        /// The gradient type is kept as a plain int, and Colors and Positions are separate arrays.
        /// </summary>
        public int GradientTypeInt { get; set; }
        public int Angle { get; set; }
        public Color[] Colors { get; set; }
        public float[] Positions { get; set; }
    }

    public class TextureData
    {
        /// <summary>
        /// The alignment values cover the nine anchor points plus Left, Right and Top.
        /// </summary>
        public enum Align { Left, Right, Center, Top, TopLeft, TopRight, VertCenter, Bottom, BottomLeft, BottomRight }
        public enum Mirror { None, Horizontal, Vertical, Both }
        public bool Tile { get; set; }
        public float OffsetLeft { get; set; }
        public float OffsetTop { get; set; }
        public float OffsetRight { get; set; }
        public float OffsetBottom { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public bool TextureSet { get; set; }
        public Align Alignment { get; set; }
        public Mirror MirrorType { get; set; }
    }

    /// <summary>
    /// The fill options page: mode, colours, gradient, hatch and texture of an object's fill.
    /// </summary>
    public class FillOptionsForm : UserControl
    {
        public enum FillMode { None, Solid, Gradient, Hatch, Texture }
        /// <summary>
        /// The window that owns the fill page, given to the page as an IWin32Window handle.
        /// </summary>
        public IWin32Window ParentControl { get; set; }
        public DelegateShowColorDropDown ShowColorDropDownCallback { get; set; }
        public byte FillAlpha { get; set; }
        public FillMode Mode { get; set; }
        public Color SolidColor { get; set; }
        public GradientData Gradient { get; set; }
        public Color BackgroundColor { get; set; }
        public Color ForegroundColor { get; set; }
        public HatchStyle HatchStyle { get; set; }
        public TextureData Texture { get; set; }
    }
}
