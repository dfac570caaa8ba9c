/*
 * A dialog where the user adjusts an image's brightness, contrast and saturation, and picks a crop
 * rectangle by hand or by face detection. Slider handlers write scaled values into the shared
 * ImageAdjustmentData and set a dirty flag. A 50 ms timer, started in Load, checks that flag and
 * redraws from an untouched copy of the original image. Callers set Image and SetAdjustmentData
 * before the form loads, because Load copies the data into the sliders. After the dialog closes,
 * callers read GetAdjustmentData and GetAdjustedImage.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Leadtools;
using Leadtools.Drawing;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;
using Seagull.Framework.Utility;

namespace Seagull.Controls
{
	public class AdjustImageForm : Form
	{
        /// <summary>
        /// Key that WindowUtility uses to load the dialog position in the constructor and save it
        /// in FormClosing.
        /// </summary>
        private const string RegistryName = "Adjust Image Dialog";
		private System.ComponentModel.IContainer components;
        private ImageBox imageBox;
        private TrackBar trackBarContrast;
		private Label labelContrast;
        private Label textContrast;
        private Label textBrightness;
        private Label labelBrightness;
        private TrackBar trackBarBrightness;
        private Label textSaturation;
        private Label labelSaturation;
        private TrackBar trackBarSaturation;
        private Button buttonDetectFace;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem loadImageToolStripMenuItem;
        private TableLayoutPanel mainTableLayoutPanel;
        private FlowLayoutPanel bottomFlowLayoutPanel;
        private Button helpButton;
        private Button cancelButton;
        private Button okButton;
        private ToolStripMenuItem fitInWindowToolStripMenuItem;

        //Timer used to control lower bound on time between screen updates
        private System.Windows.Forms.Timer _timer;

        /// <summary>
        /// Dirty flag set by the slider handlers, LoadBitmap and SetAdjustmentData, and cleared by
        /// the timer after a redraw, so a burst of slider moves produces at most one render per
        /// tick.
        /// </summary>
        bool _imageChanged;

        /// <summary>
        /// The unadjusted source image; every render works on a new RasterImage made from it, so
        /// adjustments never build on each other.
        /// </summary>
        RasterImage _originalImage;
		/// <summary>
		/// The bitmap passed to LoadBitmap, kept so face detection runs on unadjusted pixels.
		/// </summary>
		Bitmap _originalBitmap;
        /// <summary>
        /// Holds brightness, contrast and saturation at ten times the slider position, plus crop,
        /// zoom, fit-to-window and face-detection margins.
        /// </summary>
        ImageAdjustmentData _imageAdjustmentData;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustImageForm));
            this.trackBarContrast = new System.Windows.Forms.TrackBar();
            this.labelContrast = new System.Windows.Forms.Label();
            this.textContrast = new System.Windows.Forms.Label();
            this.textBrightness = new System.Windows.Forms.Label();
            this.labelBrightness = new System.Windows.Forms.Label();
            this.trackBarBrightness = new System.Windows.Forms.TrackBar();
            this.textSaturation = new System.Windows.Forms.Label();
            this.labelSaturation = new System.Windows.Forms.Label();
            this.trackBarSaturation = new System.Windows.Forms.TrackBar();
            this.buttonDetectFace = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.loadImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fitInWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.bottomFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.helpButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.imageBox = new Seagull.Controls.ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSaturation)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.bottomFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // trackBarContrast
            // 
            resources.ApplyResources(this.trackBarContrast, "trackBarContrast");
            this.trackBarContrast.Maximum = 100;
            this.trackBarContrast.Minimum = -100;
            this.trackBarContrast.Name = "trackBarContrast";
            this.trackBarContrast.TickFrequency = 25;
            this.trackBarContrast.ValueChanged += new System.EventHandler(this.trackBarContrast_Scroll);
            // 
            // labelContrast
            // 
            resources.ApplyResources(this.labelContrast, "labelContrast");
            this.labelContrast.Name = "labelContrast";
            // 
            // textContrast
            // 
            resources.ApplyResources(this.textContrast, "textContrast");
            this.textContrast.Name = "textContrast";
            // 
            // textBrightness
            // 
            resources.ApplyResources(this.textBrightness, "textBrightness");
            this.textBrightness.Name = "textBrightness";
            // 
            // labelBrightness
            // 
            resources.ApplyResources(this.labelBrightness, "labelBrightness");
            this.labelBrightness.Name = "labelBrightness";
            // 
            // trackBarBrightness
            // 
            resources.ApplyResources(this.trackBarBrightness, "trackBarBrightness");
            this.trackBarBrightness.Maximum = 100;
            this.trackBarBrightness.Minimum = -100;
            this.trackBarBrightness.Name = "trackBarBrightness";
            this.trackBarBrightness.TickFrequency = 25;
            this.trackBarBrightness.ValueChanged += new System.EventHandler(this.trackBarBrightness_Scroll);
            // 
            // textSaturation
            // 
            resources.ApplyResources(this.textSaturation, "textSaturation");
            this.textSaturation.Name = "textSaturation";
            // 
            // labelSaturation
            // 
            resources.ApplyResources(this.labelSaturation, "labelSaturation");
            this.labelSaturation.Name = "labelSaturation";
            // 
            // trackBarSaturation
            // 
            resources.ApplyResources(this.trackBarSaturation, "trackBarSaturation");
            this.trackBarSaturation.Maximum = 100;
            this.trackBarSaturation.Minimum = -100;
            this.trackBarSaturation.Name = "trackBarSaturation";
            this.trackBarSaturation.TickFrequency = 25;
            this.trackBarSaturation.ValueChanged += new System.EventHandler(this.trackBarSaturation_Scroll);
            // 
            // buttonDetectFace
            // 
            resources.ApplyResources(this.buttonDetectFace, "buttonDetectFace");
            this.buttonDetectFace.Name = "buttonDetectFace";
            this.buttonDetectFace.UseVisualStyleBackColor = true;
            this.buttonDetectFace.Click += new System.EventHandler(this.buttonDetectFace_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadImageToolStripMenuItem,
            this.fitInWindowToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // loadImageToolStripMenuItem
            // 
            this.loadImageToolStripMenuItem.Name = "loadImageToolStripMenuItem";
            resources.ApplyResources(this.loadImageToolStripMenuItem, "loadImageToolStripMenuItem");
            this.loadImageToolStripMenuItem.Click += new System.EventHandler(this.loadImageToolStripMenuItem_Click);
            // 
            // fitInWindowToolStripMenuItem
            // 
            this.fitInWindowToolStripMenuItem.Name = "fitInWindowToolStripMenuItem";
            resources.ApplyResources(this.fitInWindowToolStripMenuItem, "fitInWindowToolStripMenuItem");
            this.fitInWindowToolStripMenuItem.Click += new System.EventHandler(this.fitInWindowToolStripMenuItem_Click);
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.bottomFlowLayoutPanel, 0, 8);
            this.mainTableLayoutPanel.Controls.Add(this.labelBrightness, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.trackBarBrightness, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.buttonDetectFace, 1, 6);
            this.mainTableLayoutPanel.Controls.Add(this.textBrightness, 2, 1);
            this.mainTableLayoutPanel.Controls.Add(this.textSaturation, 2, 5);
            this.mainTableLayoutPanel.Controls.Add(this.labelContrast, 1, 2);
            this.mainTableLayoutPanel.Controls.Add(this.trackBarSaturation, 1, 5);
            this.mainTableLayoutPanel.Controls.Add(this.labelSaturation, 1, 4);
            this.mainTableLayoutPanel.Controls.Add(this.trackBarContrast, 1, 3);
            this.mainTableLayoutPanel.Controls.Add(this.textContrast, 2, 3);
            this.mainTableLayoutPanel.Controls.Add(this.imageBox, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // bottomFlowLayoutPanel
            // 
            resources.ApplyResources(this.bottomFlowLayoutPanel, "bottomFlowLayoutPanel");
            this.mainTableLayoutPanel.SetColumnSpan(this.bottomFlowLayoutPanel, 4);
            this.bottomFlowLayoutPanel.Controls.Add(this.helpButton);
            this.bottomFlowLayoutPanel.Controls.Add(this.cancelButton);
            this.bottomFlowLayoutPanel.Controls.Add(this.okButton);
            this.bottomFlowLayoutPanel.Name = "bottomFlowLayoutPanel";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // imageBox
            // 
            this.imageBox.AllowUpdate = false;
            resources.ApplyResources(this.imageBox, "imageBox");
            this.imageBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imageBox.ContextMenuStrip = this.contextMenuStrip1;
            this.imageBox.CropRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.imageBox.FitToWindow = false;
            this.imageBox.Image = null;
            this.imageBox.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.imageBox.Name = "imageBox";
            this.mainTableLayoutPanel.SetRowSpan(this.imageBox, 8);
            this.imageBox.ShowCropRectangle = true;
            this.imageBox.ZoomFactor = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // AdjustImageForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdjustImageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AdjustImageForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdjustImageForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSaturation)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.bottomFlowLayoutPanel.ResumeLayout(false);
            this.bottomFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

		public AdjustImageForm()
		{
            // Created before anything else so Load and GetAdjustmentData have data even if
            // SetAdjustmentData is never called.
            _imageAdjustmentData = new ImageAdjustmentData();

			InitializeComponent();

            WindowUtility.LoadPosition(this, RegistryName);

            imageBox.ZoomChangedByUser += new EventHandler(imageBox_ZoomChangedByUser);
        }

        private void AdjustImageForm_Load(object sender, EventArgs e)
        {
            imageBox.AllowUpdate = false;

            // Integer division truncates toward zero (Brightness 255 becomes 25, and -15 becomes
            // -1). Setting Value raises ValueChanged, whose handler writes Value * 10 back, so 255
            // is stored as 250. Stored values outside -1000..1000 fall outside the slider range.
            trackBarBrightness.Value = _imageAdjustmentData.Brightness / 10;
            trackBarContrast.Value = _imageAdjustmentData.Contrast / 10;
            trackBarSaturation.Value = _imageAdjustmentData.Saturation / 10;

            textBrightness.Text = trackBarBrightness.Value.ToString();
            textContrast.Text = trackBarContrast.Value.ToString();
            textSaturation.Text = trackBarSaturation.Value.ToString();

            fitInWindowToolStripMenuItem.Checked = _imageAdjustmentData.FitToWindow;

            // Image box redraws stay suppressed until the sliders and menu reflect the loaded
            // data.
            imageBox.AllowUpdate = true;

            // The timer starts only after the sliders are set. Its 50 ms interval is the shortest
            // gap between screen updates.
            _timer = new System.Windows.Forms.Timer();
            _timer.Interval = 50;
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();
        }

        private void AdjustImageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            WindowUtility.SavePosition(this, RegistryName);
            // Position is saved on every close attempt, but the timer is released only when the
            // close is not cancelled, so a cancelled close keeps live redraws running.
            if (!e.Cancel && _timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            if (_imageChanged)
            {
                RefreshImage();
                _imageChanged = false;
            }
        }

        public Image Image
        {
            set
            {
                // Draws from a new Bitmap made from the value, and the render waits for the next
                // timer tick.
                LoadBitmap(new Bitmap(value));
            }
        }

        /// <summary>
        /// True only inside imageBox_ZoomChangedByUser; while it is set, the fit-in-window handler
        /// does not push FitToWindow to the image box.
        /// </summary>
        private bool Updating
        {
            get; set;
        }

        public ImageAdjustmentData GetAdjustmentData()
        {
            // Crop and zoom live in the image box, so they are copied into the data here. The
            // form's own instance is returned, not a copy.
            _imageAdjustmentData.CropRectangle = imageBox.CropRectangle;
            _imageAdjustmentData.ZoomFactor = imageBox.ZoomFactor;

            return _imageAdjustmentData;
        }

        public void SetAdjustmentData(ImageAdjustmentData imageAdjustmentData)
        {
            _imageAdjustmentData = imageAdjustmentData;

            // Suppresses image box redraws while crop, zoom and fit are set, so the box is not
            // drawn in a half-updated state.
            imageBox.AllowUpdate = false;

            imageBox.CropRectangle = new Rectangle(
                _imageAdjustmentData.CropRectangle.X,
                _imageAdjustmentData.CropRectangle.Y,
                _imageAdjustmentData.CropRectangle.Width,
                _imageAdjustmentData.CropRectangle.Height);

            imageBox.ZoomFactor = _imageAdjustmentData.ZoomFactor;
            imageBox.FitToWindow = _imageAdjustmentData.FitToWindow;

            imageBox.AllowUpdate = true;

            // Slider positions are not touched here; only Load copies the data into the sliders.
            // This flag makes the next tick render with the new values.
            _imageChanged = true;
        }

        public Image GetAdjustedImage()
        {
            // Renders fresh from the original image instead of using the displayed image. Crop is
            // applied after the colour commands, in raster image coordinates. The result is null
            // when no image is loaded.
            RasterImage rasterImage = ApplyColorCommands();
            if (rasterImage != null)
            {
                if (!imageBox.CropRectangle.IsEmpty)
                {
                    CropCommand cropCommand = new CropCommand(
                        new LeadRect(imageBox.CropRectangle.Left, imageBox.CropRectangle.Top, imageBox.CropRectangle.Width, imageBox.CropRectangle.Height));
                    cropCommand.Run(rasterImage);
                }

                return RasterImageConverter.ConvertToImage(rasterImage, ConvertToImageOptions.None);
            }

            return null;
        }

        private void LoadBitmapFromPath(string imagePath)
        {
            try
            {
                //Open the path in a temporary bitmap to read in the deep data
                using (Bitmap inputBitmap = new Bitmap(imagePath))
                {
                    LoadBitmap(inputBitmap);
                }
            }
            catch
            {
            }
        }

        private void LoadBitmap(Bitmap bitmap)
        {
            try
            {
                // The bitmap is stored before conversion, so if conversion throws, _originalBitmap
                // holds the new bitmap while _originalImage keeps the previous image. Exceptions
                // are swallowed.
                _originalBitmap = bitmap;
                _originalImage = RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
                _imageChanged = true;
            }
            catch
            {
            }
        }

        private void RefreshImage()
        {
            RasterImage rasterImage = ApplyColorCommands();
            if (rasterImage != null)
            {
                // The old display image is disposed only after the box holds the new one. The
                // temporary raster is disposed once it has been converted.
                Image oldImage = imageBox.Image;
                imageBox.Image = RasterImageConverter.ConvertToImage(rasterImage, ConvertToImageOptions.None);
                rasterImage.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
        }

        private RasterImage ApplyColorCommands()
        {
            RasterImage rasterImageOut = null;

            if (_originalImage != null)
            {
                rasterImageOut = new RasterImage(_originalImage);

                // Contrast runs first, and any value of zero skips its command.
                if (_imageAdjustmentData.Contrast != 0)
                {
                    ChangeContrastCommand contrastCommand = new ChangeContrastCommand();
                    contrastCommand.Contrast = _imageAdjustmentData.Contrast;
                    contrastCommand.Run(rasterImageOut);
                }

                // A nonzero saturation folds brightness into one HSI command as Intensity. For
                // example, Brightness 200 with Saturation 100 gives one command with Intensity
                // 200. With Saturation 0, only ChangeIntensityCommand runs, with Brightness 200.
                if (_imageAdjustmentData.Saturation != 0)
                {
                    ChangeHueSaturationIntensityCommand changeHSICommand = new ChangeHueSaturationIntensityCommand();
                    changeHSICommand.Intensity = _imageAdjustmentData.Brightness;
                    changeHSICommand.Saturation = _imageAdjustmentData.Saturation;
                    changeHSICommand.Run(rasterImageOut);
                }
                else if (_imageAdjustmentData.Brightness != 0)
                {
                    ChangeIntensityCommand changeIntensityCommand = new ChangeIntensityCommand();
                    changeIntensityCommand.Brightness = _imageAdjustmentData.Brightness;
                    changeIntensityCommand.Run(rasterImageOut);
                }
            }

            return rasterImageOut;
        }

        private void trackBarBrightness_Scroll(object sender, EventArgs e)
        {
            // Slider range -100..100 maps to -1000..1000 (position 25 stores 250). The label shows
            // the slider position, and the redraw waits for the timer.
            _imageAdjustmentData.Brightness = trackBarBrightness.Value * 10;
            textBrightness.Text = trackBarBrightness.Value.ToString();
            _imageChanged = true;
        }

        private void trackBarContrast_Scroll(object sender, EventArgs e)
        {
            _imageAdjustmentData.Contrast = trackBarContrast.Value * 10;
            textContrast.Text = trackBarContrast.Value.ToString();
            _imageChanged = true;
        }

        private void trackBarSaturation_Scroll(object sender, EventArgs e)
        {
            _imageAdjustmentData.Saturation = trackBarSaturation.Value * 10;
            textSaturation.Text = trackBarSaturation.Value.ToString();
            _imageChanged = true;
        }

        private void buttonDetectFace_Click(object sender, EventArgs e)
        {
            Rectangle rectangle;
            // Detection uses the unadjusted bitmap and the margins from the data. If no face is
            // found, the crop rectangle stays as it was.
            if (ControlUtility.DetectFace(_originalBitmap, _imageAdjustmentData.FaceDetectionLeftMargin, _imageAdjustmentData.FaceDetectionRightMargin, _imageAdjustmentData.FaceDetectionTopMargin, _imageAdjustmentData.FaceDetectionBottomMargin, out rectangle))
            {
                imageBox.CropRectangle = rectangle;

                // When we detect the user's face we want to move the focus to the image box.
                // Otherwise the focus remains on the detect face button.
                imageBox.Focus();
            }
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(this, "Managed\\AdjustImage.html");
        }

        private void loadImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    Bitmap bitmap = new Bitmap(openFileDialog.FileName);
                    LoadBitmap(bitmap);
                    // Renders at once instead of waiting for the timer. The flag LoadBitmap set
                    // stays true, so the next tick renders again. Open and load errors are
                    // swallowed.
                    RefreshImage();
                    imageBox.Focus();
                }
                catch
                {
                }
            }
        }

        private void fitInWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles both the menu check and the stored FitToWindow setting.
            fitInWindowToolStripMenuItem.Checked = !fitInWindowToolStripMenuItem.Checked;
            _imageAdjustmentData.FitToWindow = fitInWindowToolStripMenuItem.Checked;

            if (!Updating)
            {
                imageBox.FitToWindow = _imageAdjustmentData.FitToWindow;
            }
        }

        private void imageBox_ZoomChangedByUser(object sender, EventArgs e)
        {
            // A user zoom clears the fit-in-window check. Setting Checked does not raise Click,
            // and _imageAdjustmentData.FitToWindow keeps its previous value.
            Updating = true;
            fitInWindowToolStripMenuItem.Checked = false;
            Updating = false;
        }
    }
}
