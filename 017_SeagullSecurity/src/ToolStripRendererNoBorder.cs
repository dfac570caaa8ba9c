/*
 * Renders tool strips without a border by overriding the border paint step with nothing.
 */
using System.Windows.Forms;

namespace Seagull.Security
{
    public class ToolStripRendererNoBorder : ToolStripRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // do nothing
        }
    }
}
