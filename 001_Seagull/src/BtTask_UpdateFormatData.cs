using BarTender;
using Seagull.BtPool;

/// <summary>
/// Opens the format, pushes the user's data into it and reads it back into the FormatData; with
/// bExportPreview it also exports the preview image. The format is closed without saving.
/// </summary>
public class BtTask_UpdateFormatData : BtTask
{
    private FormatData m_formatData;
    private string m_sFormatName;
    private Config m_config;
    private bool m_bExportPreview;

    public BtTask_UpdateFormatData(FormatData formatData, string sFormatName, Config config, bool bExportPreview)
    {
        m_formatData = formatData;
        m_sFormatName = sFormatName;
        m_config = config;
        m_bExportPreview = bExportPreview;
    }

    public override bool OnRun()
    {
        if (IsAlive())
        {
            Format btFormat = BarTenderApplication.Application.Formats.Open(m_sFormatName, false, "");
            try
            {
                m_formatData.Update(btFormat, m_config);
                if (m_bExportPreview && m_config.UsePreviewImage)
                    m_formatData.ExportPreview(m_config);
            }
            finally
            {
                btFormat.Close(BtSaveOptions.btDoNotSaveChanges);
            }
        }
        return base.OnRun();
    }
}
