/*
 * Draws an image at the current scale and keeps an optional crop rectangle in image pixels. Every
 * property change goes through UpdateView, which sets the scroll area and asks for a repaint.
 * Mouse handlers map client points back to image pixels through the same Scale that OnPaint uses,
 * so the crop drawn on screen matches the stored rectangle. The wheel sets an explicit zoom,
 * leaves fit mode and raises ZoomChangedByUser. Setting the properties in code never raises that
 * event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Seagull.Controls
{
    /// <summary>
    /// Shows a picture zoomed or fitted to the control, with a crop rectangle (in the picture's
    /// pixels) that the user draws with the left mouse button. The wheel zooms and ends fitting.
    /// While AllowUpdate is false, changes are kept but not drawn.
    /// </summary>
    public class ImageBox : UserControl
    {
        private Image _image;
        private Rectangle _cropRectangle;
        private bool _fitToWindow;
        private decimal _zoomFactor = 1.0m;
        private bool _allowUpdate = true;
        /// <summary>
        /// Set only while the left button is held over an image, and cleared on release.
        /// </summary>
        private Point? _dragStart;

        public ImageBox()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            // Nearest neighbour keeps enlarged pixels as sharp blocks.
            InterpolationMode = InterpolationMode.NearestNeighbor;
        }

        public event EventHandler ZoomChangedByUser;

        [DefaultValue(true)]
        public bool AllowUpdate
        {
            get { return _allowUpdate; }
            // Setting true redraws at once, so changes made while it was false show up then.
            set { _allowUpdate = value; UpdateView(); }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; UpdateView(); }
        }

        public Rectangle CropRectangle
        {
            get { return _cropRectangle; }
            set { _cropRectangle = value; UpdateView(); }
        }

        public bool FitToWindow
        {
            get { return _fitToWindow; }
            set { _fitToWindow = value; UpdateView(); }
        }

        public decimal ZoomFactor
        {
            get { return _zoomFactor; }
            // Zero or a negative value becomes 1. For example, -2 gives 1.0.
            set { _zoomFactor = value > 0 ? value : 1.0m; UpdateView(); }
        }

        public InterpolationMode InterpolationMode { get; set; }

        public bool ShowCropRectangle { get; set; }

        /// <summary>Screen pixels per picture pixel.</summary>
        private float Scale
        {
            get
            {
                if (_fitToWindow && _image != null && _image.Width > 0 && _image.Height > 0)
                    return Math.Min((float)ClientSize.Width / _image.Width, (float)ClientSize.Height / _image.Height);
                return (float)_zoomFactor;
            }
        }

        private void UpdateView()
        {
            if (!_allowUpdate)
                return;
            // No scroll area is set in fit mode, because the image already fits the client area.
            AutoScrollMinSize = _image == null || _fitToWindow ? Size.Empty
                : new Size((int)(_image.Width * Scale), (int)(_image.Height * Scale));
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateView();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image == null)
                return;
            float scale = Scale;
            e.Graphics.InterpolationMode = InterpolationMode;
            // AutoScrollPosition is negative when the view is scrolled, so this shifts the drawing
            // by the scrolled amount.
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            e.Graphics.DrawImage(_image, 0, 0, _image.Width * scale, _image.Height * scale);
            if (ShowCropRectangle && !_cropRectangle.IsEmpty)
            {
                RectangleF crop = new RectangleF(_cropRectangle.X * scale, _cropRectangle.Y * scale, _cropRectangle.Width * scale, _cropRectangle.Height * scale);
                using (Region outside = new Region(new RectangleF(0, 0, _image.Width * scale, _image.Height * scale)))
                using (Brush shade = new SolidBrush(Color.FromArgb(120, Color.Black)))
                using (Pen pen = new Pen(Color.Yellow) { DashStyle = DashStyle.Dash })
                {
                    // Shades everything but the crop with 120-alpha black, then outlines the crop
                    // in dashed yellow.
                    outside.Exclude(crop);
                    e.Graphics.FillRegion(shade, outside);
                    e.Graphics.DrawRectangle(pen, crop.X, crop.Y, crop.Width, crop.Height);
                }
            }
        }

        private Point ToImage(Point client)
        {
            float scale = Scale;
            // Inverts the paint transform. With a scale of 2 and a scroll of -100, client x 300
            // gives (300+100)/2 = 200.
            int x = (int)((client.X - AutoScrollPosition.X) / scale), y = (int)((client.Y - AutoScrollPosition.Y) / scale);
            // Clamps to 0..Width and 0..Height inclusive, so a crop can reach the far edge of the
            // image.
            return new Point(Math.Max(0, Math.Min(_image.Width, x)), Math.Max(0, Math.Min(_image.Height, y)));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left && _image != null)
                _dragStart = ToImage(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragStart.HasValue)
            {
                Point a = _dragStart.Value, b = ToImage(e.Location);
                // Orders the corners so the rectangle has no negative size whichever way the user
                // drags. Each move redraws through the CropRectangle setter.
                CropRectangle = Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragStart = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Starts from the scale now shown, fitted or not. For example, a fitted scale of 0.375
            // and an upward wheel turn give 0.469. The base handler is not called, so the wheel
            // only zooms.
            decimal zoom = Math.Round((decimal)Scale * (e.Delta > 0 ? 1.25m : 0.8m), 3);
            // Sets the field directly, so only the ZoomFactor setter below calls UpdateView.
            _fitToWindow = false;
            // Keeps the zoom between 0.05 and 20.
            ZoomFactor = Math.Max(0.05m, Math.Min(20m, zoom));
            if (ZoomChangedByUser != null)
                ZoomChangedByUser(this, EventArgs.Empty);
        }
    }
}
