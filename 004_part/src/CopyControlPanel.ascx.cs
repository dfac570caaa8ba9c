/*
 * Hides the copy-count inputs that the current format cannot use, and on update stores the posted
 * copy counts in the shared format data. It then writes each stored count back into its text box.
 * Both steps read the same format data, so which inputs are shown matches which values are
 * updated.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BarTender;

public partial class CopyControlPanel : PanelControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        base.AddMobileSpacer();

        if (!m_formatData.SupportsIdenticalCopies && !m_formatData.SupportsSerializedCopies)
        {
            divCopyControl.Visible = false;
            return;
        }

        // Both flags being false was handled above, so here serialized copies are known to be
        // supported and returning early keeps that input visible.
        if (!m_formatData.SupportsIdenticalCopies)
        {
            divNumCopies.Visible = false;
            return;
        }

        if (!m_formatData.SupportsSerializedCopies)
        {
            divNumSerializedCopies.Visible = false;
        }
    }  // Page_Load 

    public override void UpdateFormatData()
    {
        Config config = (Config)Application["Config"];

        // When the configuration turns copy control off, the format data keeps whatever counts it
        // already had.
        if (config.UseCopyControl)
        {
            if (m_formatData.SupportsIdenticalCopies)
            {
                m_formatData.NumCopies = UpdateDataIfInputInt(m_formatData.NumCopies, "txtNumCopies");
                // Writes the stored count back so the box shows the value actually kept after the
                // update.
                txtNumCopies.Value = "" + m_formatData.NumCopies;
            }

            if (m_formatData.SupportsSerializedCopies)
            {
                m_formatData.SerializedCopies = UpdateDataIfInputInt(m_formatData.SerializedCopies, "txtNumSerializedCopies");
                txtNumSerializedCopies.Value = "" + m_formatData.SerializedCopies;
            }
        }
    }  // UpdateFormatData 

}  // CopyControlPanel 
