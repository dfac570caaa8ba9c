/*
 * Holds the options of one print job as thirty DbField and DbBit wrappers, keyed by
 * PrintJobOptionID and tied to a job by PrintJobID. Yes/no options are DbBit wrappers exposed as
 * bool, while choices, counts and lookups are ints and DataItemName is a string. Every property
 * reads or writes its wrapper's Val with no check, so nothing here enforces ranges or keeps
 * options consistent with each other.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtPrintJobOptionsEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only the key is built with int.MinValue and FindMode.FindByKey; all other fields pass 0
		/// as their second argument.
		/// </summary>
		private DbField<int> m_printJobOptionID = new DbField<int>("PrintJobOptionID", int.MinValue, FindMode.FindByKey);
		/// <summary>
		/// PrintJobID is a plain int with no lookup here; it links these options to a job only by
		/// value.
		/// </summary>
		private DbField<int> m_printJobID = new DbField<int>("PrintJobID", 0);
		/// <summary>
		/// These seven flags, up to WarnWhenUsingTrueTypeFonts, are DbBit wrappers, so their
		/// properties are bool.
		/// </summary>
		private DbBit m_allowFormatCaching = new DbBit("AllowFormatCaching", 0);
		private DbBit m_allowGraphicCaching = new DbBit("AllowGraphicCaching", 0);
		private DbBit m_allowSerialization = new DbBit("AllowSerialization", 0);
		private DbBit m_allowStaticGraphics = new DbBit("AllowStaticGraphics", 0);
		private DbBit m_allowStaticObjects = new DbBit("AllowStaticObjects", 0);
		private DbBit m_allowVariableDataOptimization = new DbBit("AllowVariableDataOptimization", 0);
		private DbBit m_warnWhenUsingTrueTypeFonts = new DbBit("WarnWhenUsingTrueTypeFonts", 0);
		/// <summary>
		/// ActionID, DataItemTypeID and OccurrenceID are stored as bare integers, and this class
		/// gives no meaning to their values.
		/// </summary>
		private DbField<int> m_actionID = new DbField<int>("ActionID", 0);
		private DbField<string> m_dataItemName = new DbField<string>("DataItemName", 0);
		private DbField<int> m_dataItemTypeID = new DbField<int>("DataItemTypeID", 0);
		private DbBit m_ignoreCase = new DbBit("IgnoreCase", 0);
		/// <summary>
		/// NumberLabels has no lower bound here, so zero or negative counts pass through unchanged.
		/// </summary>
		private DbField<int> m_numberLabels = new DbField<int>("NumberLabels", 0);
		private DbField<int> m_occurrenceID = new DbField<int>("OccurrenceID", 0);
		/// <summary>
		/// The eight switches from AutoPrintAgain to ShowPrinterCode are further DbBit flags.
		/// </summary>
		private DbBit m_autoPrintAgain = new DbBit("AutoPrintAgain", 0);
		private DbBit m_enablePrinterCodeModifier = new DbBit("EnablePrinterCodeModifier", 0);
		private DbBit m_enablePrompting = new DbBit("EnablePrompting", 0);
		private DbBit m_logPrintJob = new DbBit("LogPrintJob", 0);
		private DbBit m_printToFile = new DbBit("PrintToFile", 0);
		private DbBit m_printOnBothSides = new DbBit("PrintOnBothSides", 0);
		private DbBit m_refreshDatabases = new DbBit("RefreshDatabases", 0);
		private DbBit m_showPrinterCode = new DbBit("ShowPrinterCode", 0);
		/// <summary>
		/// PrintToFilenameID is kept whatever PrintToFile holds; no property links the two.
		/// </summary>
		private DbField<int> m_printToFilenameID = new DbField<int>("PrintToFilenameID", 0);
		/// <summary>
		/// The six IDs from BoxesID to Unsupported2DBarCodesID are separate int wrappers with no
		/// shared logic.
		/// </summary>
		private DbField<int> m_boxesID = new DbField<int>("BoxesID", 0);
		private DbField<int> m_ellipsesID = new DbField<int>("EllipsesID", 0);
		private DbField<int> m_linesID = new DbField<int>("LinesID", 0);
		private DbField<int> m_trueTypeTextID = new DbField<int>("TrueTypeTextID", 0);
		private DbField<int> m_unsupported1DBarCodesID = new DbField<int>("Unsupported1DBarCodesID", 0);
		private DbField<int> m_unsupported2DBarCodesID = new DbField<int>("Unsupported2DBarCodesID", 0);

		public BtPrintJobOptionsEntity() : base("BtPrintJobOptions")
		{
			// The array holds all thirty wrappers in declaration order. A field declared above but
			// left out here would be missing from m_dbFields, the only list of wrappers given to
			// the base.
			m_dbFields = new IDbField[] {
				m_printJobOptionID, m_printJobID, m_allowFormatCaching, m_allowGraphicCaching, m_allowSerialization, m_allowStaticGraphics, m_allowStaticObjects, m_allowVariableDataOptimization, m_warnWhenUsingTrueTypeFonts, m_actionID, m_dataItemName, m_dataItemTypeID, m_ignoreCase, m_numberLabels, m_occurrenceID, m_autoPrintAgain, m_enablePrinterCodeModifier, m_enablePrompting, m_logPrintJob, m_printToFile, m_printOnBothSides, m_refreshDatabases, m_showPrinterCode, m_printToFilenameID, m_boxesID, m_ellipsesID, m_linesID, m_trueTypeTextID, m_unsupported1DBarCodesID, m_unsupported2DBarCodesID };
		}

		/// <summary>
		/// Each property is a thin pass-through, so a getter returns whatever value its wrapper
		/// holds.
		/// </summary>
		public int PrintJobOptionID { get { return m_printJobOptionID.Val; } set { m_printJobOptionID.Val = value; } }
		public int PrintJobID { get { return m_printJobID.Val; } set { m_printJobID.Val = value; } }
		public bool AllowFormatCaching { get { return m_allowFormatCaching.Val; } set { m_allowFormatCaching.Val = value; } }
		public bool AllowGraphicCaching { get { return m_allowGraphicCaching.Val; } set { m_allowGraphicCaching.Val = value; } }
		public bool AllowSerialization { get { return m_allowSerialization.Val; } set { m_allowSerialization.Val = value; } }
		public bool AllowStaticGraphics { get { return m_allowStaticGraphics.Val; } set { m_allowStaticGraphics.Val = value; } }
		public bool AllowStaticObjects { get { return m_allowStaticObjects.Val; } set { m_allowStaticObjects.Val = value; } }
		public bool AllowVariableDataOptimization { get { return m_allowVariableDataOptimization.Val; } set { m_allowVariableDataOptimization.Val = value; } }
		public bool WarnWhenUsingTrueTypeFonts { get { return m_warnWhenUsingTrueTypeFonts.Val; } set { m_warnWhenUsingTrueTypeFonts.Val = value; } }
		public int ActionID { get { return m_actionID.Val; } set { m_actionID.Val = value; } }
		public string DataItemName { get { return m_dataItemName.Val; } set { m_dataItemName.Val = value; } }
		public int DataItemTypeID { get { return m_dataItemTypeID.Val; } set { m_dataItemTypeID.Val = value; } }
		public bool IgnoreCase { get { return m_ignoreCase.Val; } set { m_ignoreCase.Val = value; } }
		public int NumberLabels { get { return m_numberLabels.Val; } set { m_numberLabels.Val = value; } }
		public int OccurrenceID { get { return m_occurrenceID.Val; } set { m_occurrenceID.Val = value; } }
		public bool AutoPrintAgain { get { return m_autoPrintAgain.Val; } set { m_autoPrintAgain.Val = value; } }
		public bool EnablePrinterCodeModifier { get { return m_enablePrinterCodeModifier.Val; } set { m_enablePrinterCodeModifier.Val = value; } }
		public bool EnablePrompting { get { return m_enablePrompting.Val; } set { m_enablePrompting.Val = value; } }
		public bool LogPrintJob { get { return m_logPrintJob.Val; } set { m_logPrintJob.Val = value; } }
		public bool PrintToFile { get { return m_printToFile.Val; } set { m_printToFile.Val = value; } }
		public bool PrintOnBothSides { get { return m_printOnBothSides.Val; } set { m_printOnBothSides.Val = value; } }
		public bool RefreshDatabases { get { return m_refreshDatabases.Val; } set { m_refreshDatabases.Val = value; } }
		public bool ShowPrinterCode { get { return m_showPrinterCode.Val; } set { m_showPrinterCode.Val = value; } }
		public int PrintToFilenameID { get { return m_printToFilenameID.Val; } set { m_printToFilenameID.Val = value; } }
		public int BoxesID { get { return m_boxesID.Val; } set { m_boxesID.Val = value; } }
		public int EllipsesID { get { return m_ellipsesID.Val; } set { m_ellipsesID.Val = value; } }
		public int LinesID { get { return m_linesID.Val; } set { m_linesID.Val = value; } }
		public int TrueTypeTextID { get { return m_trueTypeTextID.Val; } set { m_trueTypeTextID.Val = value; } }
		public int Unsupported1DBarCodesID { get { return m_unsupported1DBarCodesID.Val; } set { m_unsupported1DBarCodesID.Val = value; } }
		public int Unsupported2DBarCodesID { get { return m_unsupported2DBarCodesID.Val; } set { m_unsupported2DBarCodesID.Val = value; } }
	}
}
