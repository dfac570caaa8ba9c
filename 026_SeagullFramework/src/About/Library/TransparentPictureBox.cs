namespace Seagull.Framework.About.Library
{
    using System.Windows.Forms;

    /// <summary>
    /// The picture box that shows the logo over the About and splash text.
    /// </summary>
    public class TransparentPictureBox : PictureBox
    {
    }
}
