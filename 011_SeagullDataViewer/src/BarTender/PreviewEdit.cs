/*
 * Extends the DevExpress picture editor to show a label preview image. When there is no image it
 * shows a placeholder text label and, below it, a link to the details of a failed preview. Both
 * child controls are positioned lazily in the Paint handler: each is measured, placed and shown
 * once. The NullText and NullTextDisplayRectangle setters hide them again so the next paint lays
 * them out afresh. The caller supplies Result; the link appears only if that result failed with
 * messages, and clicking it opens a dialog built from it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.Reprint;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// Derived from the DevExpress picture control.
    /// Shows the preview image, or, when there is no image, a null text
    /// and a link to the details of a failed preview.
    /// </summary>
    public class PreviewEdit : PictureEdit, ILocalizable
    {
        #region Data members

        /// <summary>
        /// Both child labels use their Visible flag as a "laid out" marker: the Paint handler only
        /// measures and positions a label while it is hidden.
        /// </summary>
        LinkLabel m_detailsLink;
        Label m_nullText;
        /// <summary>
        /// Set by the caller and may be null. The Paint handler reads it to decide whether the
        /// details link shows, and the click handler builds the results dialog from it.
        /// </summary>
        PmtResult m_result;

        /// <summary>
        /// Area the placeholder texts are centered in horizontally. If it is still empty when a
        /// paint happens without an image, it is filled from the control's Bounds, so only the
        /// first such paint copies them.
        /// </summary>
        Rectangle m_displayRectangle;

        #endregion

        #region Properties

        public PmtResult Result
        {
            get
            {
                return m_result;
            }
            set
            {
                m_result = value;
            }
        }

        /// <summary>
        /// Setting display rectangle prevents the nulltext string
        /// and link from "centering" ito the preview image (instead
        /// of annoyingly appearing somewhere in the middle over it)
        /// </summary>
        public Rectangle NullTextDisplayRectangle
        {
            set
            {
                m_displayRectangle = value;

                // Clear these out until the user resets this
                m_nullText.Visible = false;
                m_detailsLink.Visible = false;
            }
            get
            {
                return m_displayRectangle;
            }
        }

        public string NullText
        {
            set
            {
                m_nullText.Text = value;
                // Hiding the label forces the next paint to re-measure the new text and re-center
                // it.
                m_nullText.Visible = false;
            }
            get
            {
                return m_nullText.Text;
            }
        }

        #endregion

        #region Constructors/Initialization

        public PreviewEdit()
        {
            m_displayRectangle = new Rectangle();

            m_detailsLink = new LinkLabel();
            m_detailsLink.Text = BtStrings.IDS_CLICK_FOR_DETAILS;
            m_detailsLink.BackColor = Color.Transparent;
            m_detailsLink.LinkColor = Color.Navy;
            m_detailsLink.ActiveLinkColor = Color.Blue;
            // The click handler finds the owning editor through this Tag rather than through the
            // handler's own instance.
            m_detailsLink.Tag = this;
            this.Controls.Add(m_detailsLink);

            m_nullText = new Label();
            m_nullText.Text = BtStrings.IDS_NODATA;
            m_nullText.Tag = this;
            // AutoSize is off because the Paint handler sets the width itself, from the measured
            // text plus a 10-pixel margin.
            m_nullText.AutoSize = false;

            this.Controls.Add(m_nullText);

            // A single space makes the editor's own null text draw blank, so the child label is
            // the only placeholder text seen.
            this.Properties.NullText = " ";

            this.Paint += new PaintEventHandler(PreviewEdit_Paint);
            m_detailsLink.Click += new EventHandler(m_detailsLink_Click);

            // Subscribes to the static language-change event. Localize may then be called off the
            // UI thread, which is why it can marshal through Invoke.
            GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);
        }

        #endregion

        #region Methods
        
        public void SavePreview()
        {
            // Without an image there is nothing to save, so no dialog is shown.
            if (null == this.Image)
            {
                return;
            }
            string filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpeg;*.jtf;*.jpg|TIFF (*.tif;*.tiff)|*.tiff;*.tif|GIF (*.gif)|*.gif|Windows Bitmap (*.bmp)|*.bmp";
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = filter;
            saveFile.Title = Localizer.Active.GetLocalizedString(StringId.PictureEditSaveFileTitle);
            saveFile.FilterIndex = 0;

            DialogResult result = saveFile.ShowDialog();
            if (DialogResult.OK == result)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(saveFile.FileName);
                System.IO.FileStream stream = null;
                System.Drawing.Imaging.ImageFormat format = null;
                if (fi.Exists)
                {
                    fi.Delete();
                }
                using (stream = new System.IO.FileStream(saveFile.FileName, System.IO.FileMode.Create))
                {
                    // The selected FilterIndex is one-based and follows the filter string's order:
                    // 1 PNG, 2 JPEG, 3 TIFF, 4 GIF, 5 BMP. Any other value saves as PNG.
                    switch (saveFile.FilterIndex)
                    {
                        case 1:
                            format = System.Drawing.Imaging.ImageFormat.Png;
                            break;
                        case 2:
                            format = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;
                        case 3:
                            format = System.Drawing.Imaging.ImageFormat.Tiff;
                            break;
                        case 4:
                            format = System.Drawing.Imaging.ImageFormat.Gif;
                            break;
                        case 5:
                            format = System.Drawing.Imaging.ImageFormat.Bmp;
                            break;
                        default:
                            format = System.Drawing.Imaging.ImageFormat.Png;
                            break;
                    }
                    // The image is encoded in the format of the chosen filter, whatever extension
                    // was typed into the file name.
                    this.Image.Save(stream, format);
                }
            }
        }

        public void CopyPreview()
        {
            if (null == this.Image)
            {
                return;
            }
            // Places the image object itself on the clipboard; nothing happens when no image is
            // shown.
            Clipboard.SetDataObject(this.Image);
        }

        #endregion

        #region Events

        private void m_detailsLink_Click(object sender, EventArgs e)
        {
            LinkLabel label = sender as LinkLabel;
            PreviewEdit edit = label.Tag as PreviewEdit;

            // With no Result set the click does nothing; otherwise the dialog is shown modally.
            if (null != edit.Result)
            {
                (new PreviewResultsDialog(edit.Result)).ShowDialog();
            }
        }

        /// <summary>
        /// Added to displaying null text (and link).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewEdit_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Once an image is present both placeholders are hidden. They come back only after
                // the image is cleared and a later paint lays them out again.
                if (null != this.Image)
                {
                    m_nullText.Visible = false;
                    m_detailsLink.Visible = false;
                    return;
                }

                if (m_displayRectangle.IsEmpty)
                {
                    PictureEdit ctrl = sender as PictureEdit;
                    if (null != ctrl)
                    {
                        m_displayRectangle = ctrl.Bounds;
                    }
                }

                SizeF strSize; 
                int strStart;

                if (null != m_nullText)
                {
                    if (!m_nullText.Visible && (String.Empty != m_nullText.Text))
                    {
                        // Place the null text
                        strSize = e.Graphics.MeasureString(m_nullText.Text, this.Font);
                        // Centers the text horizontally. With a 300-pixel rectangle and a
                        // 120-pixel string, strStart is (300 - 120) / 2 = 90. A string wider than
                        // the rectangle gives a negative value, which is clamped to 0.
                        strStart = Convert.ToInt32((m_displayRectangle.Width - strSize.Width) / 2);
                        if (0 > strStart)
                        {
                            strStart = 0;
                        }
                        m_nullText.Width = (int)strSize.Width + 10;
                        // The null text's top is two text heights above the editor's vertical
                        // midpoint, while the link's top is one text height below it, so the null
                        // text sits above the link.
                        m_nullText.Top = Convert.ToInt32(this.Top + (this.Height / 2) - (strSize.Height * 2));
                        m_nullText.Left = Convert.ToInt32(strStart);
                        m_nullText.Visible = true;
                    }
                }

                if (!m_detailsLink.Visible)
                {
                    // Place the details link
                    strSize = e.Graphics.MeasureString(m_detailsLink.Text, this.Font);
                    strStart = Convert.ToInt32((m_displayRectangle.Width - strSize.Width) / 2);
                    if (0 > strStart)
                    {
                        strStart = 0;
                    }
                    m_detailsLink.Width = (int)strSize.Width + 10;
                    m_detailsLink.Top = this.Top + (this.Height / 2) + (int)strSize.Height;
                    m_detailsLink.Left = Convert.ToInt32(strStart);

                    // The link shows only when there is no image and the Result failed with at
                    // least one message. If that test is false the link stays hidden, so every
                    // later paint re-measures it and checks again.
                    m_detailsLink.Visible = ((null == this.Image) && (null != this.Result) && !this.Result.Success && (null != Result.Messages) && (0 < Result.Messages.Length));
                }
            }
            catch
            {
            }
        }

        #endregion

        #region ILocalizable Members

        public void Localize(System.Globalization.CultureInfo culture)
        {
            try
            {
                // On the UI thread the text is updated directly. Otherwise the update is
                // marshalled with Invoke, which blocks until the UI thread has run it; any
                // exception is discarded.
                if (!this.InvokeRequired)
                {
                    LocalizeInvoked( culture );
                }
                else
                {
                    this.Invoke(new DelegateCulture(LocalizeInvoked), new object[1] { culture });
                }
            }
            catch
            {
            }
        }

        private void LocalizeInvoked(System.Globalization.CultureInfo culture)
        {
            // Only the link text is refreshed; the null text keeps whatever was set last.
            m_detailsLink.Text = BtStrings.IDS_CLICK_FOR_DETAILS;
        }

        #endregion

        #region ISupportNonResourceManagerLocalize Members

        public void NonResourceManagerLocalize()
        {
        }
        #endregion
    }
}
