using System.Drawing;

namespace Seagull.BtSystem.UI.Properties
{
    /// <summary>The shared severity icons (blank placeholders: the product's images are not in the tree).</summary>
    public static class Resources
    {
        public static Bitmap error { get { return new Bitmap(16, 16); } }
        public static Bitmap Warning { get { return new Bitmap(16, 16); } }
    }
}
