/*
 * Opens a BarTender format, applies the held form data to it, and prints it either to the named
 * printer or to a file. Depending on the config and the data's state, it then saves the format and
 * exports a preview. It records the printer messages as plain information and as error text. On
 * any failure it closes the format and throws, which the base Run catches.
 */
using System;
using BarTender;
using Seagull.BtPool;

public class BtTask_PrintToFile : BtTask
{
	private FormatData m_formatData;
	private Config m_config;
	private string m_sFormatName;
	private string m_sPrinterName;
	private string m_sPrinterFile;
	private string m_sPrinterLicense;
	private string m_sPrinterInformation;
	private string m_printerErrors;

	public string PrinterInformation
	{
		get { return m_sPrinterInformation; }
	}

	public string PrinterErrors
	{
		get { return m_printerErrors; }
	}

	public BtTask_PrintToFile(FormatData formatData, string sFormatName, string sPrinterName, string sPrinterFile, string sPrinterLicense, Config config)
    {
		m_formatData = formatData;
		m_config = config;
		m_sFormatName = sFormatName;
		m_sPrinterName = sPrinterName;
		m_sPrinterLicense = sPrinterLicense;
		m_sPrinterFile = sPrinterFile;
    }

    public override bool OnRun()
	{
		// IsAlive is false when no BtApp was assigned, and then the body is skipped and the base
		// result, true, is returned.
		if (IsAlive())
		{
			BarTender.Application btApp = this.BarTenderApplication.Application;
			Format btFormat = btApp.Formats.Open(m_sFormatName, true, "");
			m_formatData.Update(btFormat, m_config);

			btFormat.EnablePrompting = false;
			btFormat.Printer = m_sPrinterName;
			btFormat.PrinterFile = m_sPrinterFile;
			// A null file path prints to the printer, and any non-null path turns on
			// print-to-file.
			btFormat.PrintToFile = m_sPrinterFile != null;
			btFormat.PrintToFileLicense = m_sPrinterLicense;
			Messages btMessages = null;
			string errorHtml = "";
			// Starts as a non-success value so that a Print call that throws still counts as a
			// failure below.
			BtPrintResult result = BtPrintResult.btPrintResultOther;
			try
			{
				// Printing
				result = btFormat.Print("", false, 10000, out btMessages);
				m_formatData.ResetOriginalPrintProperties(btFormat);

				// Saving needs either a config flag met by the format or data, or a pending
				// preview update, and the preview export follows each save.
				bool bSave = m_config.SaveIfSerialized && btFormat.SupportsSetSerializedCopies;
				bool bNeedsChanged = m_config.SaveIfChanged && m_formatData.DataChanged;
				if (bSave || bNeedsChanged ||  m_formatData.NeedsPreviewUpdate)
				{
					btFormat.Save();
					m_formatData.ExportPreview(m_config);
				}
			}
			catch (Exception exc)
			{
				// A message starting with 1401 selects the out-of-licenses text, and any other
				// exception selects the general print-problem text.
				if (exc.Message.StartsWith("1401"))
					errorHtml = Resources.resource.Error_OutOfPrinterLicenses + "<BR /><BR />";
				else
					errorHtml = Resources.resource.Error_PrintProblem + "<BR /><BR />";
			}

			m_sPrinterInformation = Common.GetMessageString(btMessages, "", false);
			// Both strings come from the same messages, but only the error string carries the
			// errorHtml prefix.
			m_printerErrors = Common.GetMessageString(btMessages, errorHtml, true);
			// The thrown text is m_printerErrors, so a caught exception surfaces through
			// BtTask.BtException.
			if (result != BtPrintResult.btPrintResultSuccess || errorHtml != "")
			{
				btFormat.Close(BtSaveOptions.btDoNotSaveChanges);
				throw new Exception(m_printerErrors);
			}
			btFormat.Close(BtSaveOptions.btDoNotSaveChanges);
		}
		return base.OnRun();
	}
}
