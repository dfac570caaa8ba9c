using System.Drawing;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>Shows a label preview image, or a line of text while it is made or when there is none.</summary>
    public class PreviewControl : UserControl
    {
        private readonly PictureBox _picture = new PictureBox();
        private readonly Label _text = new Label();

        public PreviewControl()
        {
            _picture.Dock = DockStyle.Fill;
            _picture.SizeMode = PictureBoxSizeMode.Zoom;
            _text.Dock = DockStyle.Fill;
            _text.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(_picture);
            Controls.Add(_text);
            Clear();
        }

        /// <summary>The text shown instead of an image, or null while an image is shown.</summary>
        public string StatusText { get { return _text.Visible ? _text.Text : null; } }

        public Image Image { get { return _picture.Image; } }

        public void SetImage(Image image)
        {
            _picture.Image = image;
            _picture.Visible = true;
            _text.Visible = false;
        }

        public void SetGeneratingPreview()
        {
            ShowText("Generating preview...");
        }

        public void SetImageUnavailable(string messages)
        {
            ShowText("Preview not available." + (string.IsNullOrEmpty(messages) ? "" : "\n" + messages));
        }

        public void Clear()
        {
            ShowText(string.Empty);
        }

        private void ShowText(string text)
        {
            _picture.Image = null;
            _picture.Visible = false;
            _text.Text = text;
            _text.Visible = true;
        }
    }
}
