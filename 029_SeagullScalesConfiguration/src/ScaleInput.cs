/*
 * Shows live scale readings in a single-column table: the gauge sits in the first row, with net,
 * gross, tare and captured texts and a row of buttons below it. The gauge is either a drawn dial
 * or a digital label, and SelectScaleAppearance chooses which one, together with the text and
 * button visibility and the border. Callers push each reading through SetScaleValue, which moves
 * the dial needle and refreshes the texts. The dial control paints its own face, ticks, labels and
 * needle from its range and division settings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Seagull.Scales.Configuration;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Controls
{
    /// <summary>
    /// A live scale display: a dial or digital readout of the net weight, the net, gross, tare and
    /// captured weight texts, and capture, tare and clear-tare buttons.
    /// </summary>
    public class ScaleInput : UserControl
    {
        /// <summary>
        /// The mode is only stored and returned; changing it does not alter what the control shows.
        /// </summary>
        public enum ViewMode
        {
            /// <summary>The operator takes weights from the scale, with the buttons.</summary>
            SingleWeightProducer,
            /// <summary>The display is being set up and shows zero.</summary>
            OperatorVaryingWeight
        }

        private readonly TableLayoutPanel _layout = new TableLayoutPanel();
        private readonly CircularScaleBaseControl _dial = new CircularScaleBaseControl();
        private readonly Label _digitalLabel = new Label();
        private readonly Label _netLabel = new Label();
        private readonly Label _grossLabel = new Label();
        private readonly Label _tareLabel = new Label();
        private readonly Label _capturedLabel = new Label();
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel();
        private readonly Button _captureButton = new Button();
        private readonly Button _tareButton = new Button();
        private readonly Button _clearTareWeightButton = new Button();
        /// <summary>
        /// Replaced by every SelectScaleAppearance call, and never left null.
        /// </summary>
        private ScaleAppearanceSettings _appearance = new ScaleAppearanceSettings();
        private ViewMode _viewMode = ViewMode.SingleWeightProducer;
        /// <summary>
        /// Kept separately from the gauge control so that a hidden gauge stays hidden after the
        /// appearance switches between dial and digital.
        /// </summary>
        private bool _gaugeVisible = true;

        public ScaleInput()
        {
            _layout.Dock = DockStyle.Fill;
            _layout.ColumnCount = 1;
            // The single row style applies to the first row, which holds the gauge, so the gauge
            // takes the space the text rows and buttons leave free.
            _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            _dial.Dock = DockStyle.Fill;
            _digitalLabel.Dock = DockStyle.Fill;
            _digitalLabel.TextAlign = ContentAlignment.MiddleCenter;
            _digitalLabel.Font = new Font(FontFamily.GenericMonospace, 24f, FontStyle.Bold);
            _digitalLabel.BackColor = Color.Black;
            _digitalLabel.ForeColor = Color.Lime;
            foreach (Label label in new Label[] { _netLabel, _grossLabel, _tareLabel, _capturedLabel })
                label.AutoSize = true;
            _captureButton.Text = Resources.IdsCapture;
            _tareButton.Text = "&Tare";
            _clearTareWeightButton.Text = "C&lear Tare";
            foreach (Button button in new Button[] { _captureButton, _tareButton, _clearTareWeightButton })
            {
                button.AutoSize = true;
                // Buttons start disabled, and nothing in this control enables them; callers reach
                // them through the public button properties.
                button.Enabled = false;
                _buttons.Controls.Add(button);
            }
            _buttons.AutoSize = true;
            _buttons.Dock = DockStyle.Fill;
            _layout.Controls.Add(_digitalLabel);
            _layout.Controls.Add(_netLabel);
            _layout.Controls.Add(_grossLabel);
            _layout.Controls.Add(_tareLabel);
            _layout.Controls.Add(_capturedLabel);
            _layout.Controls.Add(_buttons);
            Controls.Add(_layout);
            Size = new Size(260, 300);
            // Runs after all children are added, because it removes both gauges and puts the
            // selected one back in the first cell.
            SelectScaleAppearance(_appearance);
            // With null texts the digital readout shows "- - -" and the labels show only their
            // prefixes until a real reading arrives.
            SetScaleValue(0.0, null, null, null);
        }

        public Button CaptureButton { get { return _captureButton; } }
        public Button TareButton { get { return _tareButton; } }
        public Button ClearTareWeightButton { get { return _clearTareWeightButton; } }

        /// <summary>
        /// Reports the appearance setting; SetScaleValue shows the texts exactly as passed and does
        /// not round them.
        /// </summary>
        public int DigitsAfterDecimalPoint { get { return _appearance.DecimalPlaces; } }
        public bool WeightUnitsVisible { get { return _appearance.ShowWeightUnits; } }

        /// <summary>The part of its cell that the gauge takes.</summary>
        public float GaugeSizeRatio { get { return 1.0f; } }

        public Size GaugeControlCellSize
        {
            // Size of whichever gauge the current appearance selects, the dial or the digital
            // label.
            get { return GaugeControl.Size; }
        }

        public string NetWeightText { get { return _netLabel.Text; } }
        public string CapturedWeightText { get { return _capturedLabel.Text; } }

        private Control GaugeControl
        {
            // Circular picks the dial; any other scale type falls back to the digital label.
            get { return _appearance.ScaleType == ScaleDisplayType.Circular ? (Control)_dial : _digitalLabel; }
        }

        public ViewMode GetViewMode()
        {
            return _viewMode;
        }

        /// <summary>
        /// Sets only visibility; the enabled state of the buttons is left unchanged.
        /// </summary>
        public void SetViewMode(ViewMode viewMode, bool showCaptureButton, bool showTareButton, bool showClearTareWeightButton)
        {
            _viewMode = viewMode;
            _captureButton.Visible = showCaptureButton;
            _tareButton.Visible = showTareButton;
            _clearTareWeightButton.Visible = showClearTareWeightButton;
        }

        public void SelectScaleAppearance(ScaleAppearanceSettings settings)
        {
            // A null settings object, or null circular properties, falls back to defaults, so the
            // dial always receives a full set of values.
            _appearance = settings ?? new ScaleAppearanceSettings();
            CircularScaleProperties dial = _appearance.CircularScaleProperties ?? new CircularScaleProperties();
            _dial.MinValue = dial.MinValue;
            _dial.MaxValue = dial.MaxValue;
            _dial.MajorTickDivisions = dial.MajorTickDivisions;
            _dial.MinorTickDivisions = dial.MinorTickDivisions;
            _dial.TickMarkTextPointSize = dial.TickMarkTextPointSize;
            // Both gauges are removed before the selected one is added, so switching type never
            // leaves the other gauge in the table.
            _layout.Controls.Remove(_dial);
            _layout.Controls.Remove(_digitalLabel);
            _layout.Controls.Add(GaugeControl, 0, 0);
            _layout.SetRow(GaugeControl, 0);
            GaugeControl.Visible = _gaugeVisible;
            // Fixed3D maps to Fixed3D, Solid to FixedSingle, and any other style to no border.
            BorderStyle = _appearance.ScaleBorderStyle == ScaleDisplayBorderStyle.Fixed3D ? BorderStyle.Fixed3D
                : _appearance.ScaleBorderStyle == ScaleDisplayBorderStyle.Solid ? BorderStyle.FixedSingle : BorderStyle.None;
            _netLabel.Visible = _appearance.ShowNetWeight;
            _grossLabel.Visible = _appearance.ShowGrossWeight;
            _tareLabel.Visible = _appearance.ShowTareWeight;
            _capturedLabel.Visible = _appearance.ShowCapturedWeight;
            // Keeps the current view mode but takes the button visibility from the new appearance.
            SetViewMode(_viewMode, _appearance.ShowCaptureButton, _appearance.ShowTareButton, _appearance.ShowClearTareWeightButton);
        }

        public void GetScaleTypeProperties(out CircularScaleProperties circularScaleProperties, out DigitalScaleProperties digitalScaleProperties)
        {
            // Built from the values the dial currently holds, so it mirrors the last appearance
            // applied rather than holding on to the caller's object.
            circularScaleProperties = new CircularScaleProperties
            {
                MinValue = _dial.MinValue,
                MaxValue = _dial.MaxValue,
                MajorTickDivisions = _dial.MajorTickDivisions,
                MinorTickDivisions = _dial.MinorTickDivisions,
                TickMarkTextPointSize = _dial.TickMarkTextPointSize
            };
            digitalScaleProperties = new DigitalScaleProperties { DecimalDigits = _appearance.DecimalPlaces };
        }

        public void SetBackgroundColor(Color color)
        {
            BackColor = color;
        }

        public void SetCapturedWeight(string capturedWeight)
        {
            // A null weight leaves just "Captured: ".
            _capturedLabel.Text = "Captured: " + capturedWeight;
        }

        /// <summary>Shows the value on the gauge and the texts below it; a null text shows as empty.</summary>
        public void SetScaleValue(double value, string netWeight, string grossWeight, string tareWeight)
        {
            // The dial takes a float and repaints at once, because its Value setter invalidates
            // it.
            _dial.Value = (float)value;
            _digitalLabel.Text = netWeight ?? "- - -";
            _netLabel.Text = "Net: " + netWeight;
            _grossLabel.Text = "Gross: " + grossWeight;
            _tareLabel.Text = "Tare: " + tareWeight;
        }

        public void ShowGauge(bool show)
        {
            // Stored so that a later SelectScaleAppearance reapplies it to whichever gauge is then
            // chosen.
            _gaugeVisible = show;
            GaugeControl.Visible = show;
        }
    }

    /// <summary>
    /// A round dial with major and minor ticks, labels and a needle at the current value.
    /// </summary>
    public class CircularScaleBaseControl : Control
    {
        private float _value;

        public CircularScaleBaseControl()
        {
            // MinValue keeps its default of 0, so a new dial runs from 0 to 100 with 10 major
            // divisions of 2 minor steps each.
            MaxValue = 100.0f;
            MajorTickDivisions = 10;
            MinorTickDivisions = 2;
            TickMarkTextPointSize = 8.0f;
            // Double-buffered user painting, redrawn on every resize, so the face is scaled again
            // whenever the control changes size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public float MinValue { get; set; }
        public float MaxValue { get; set; }
        public int MajorTickDivisions { get; set; }
        public int MinorTickDivisions { get; set; }
        public float TickMarkTextPointSize { get; set; }

        public float Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        // The dial sweeps 270 degrees clockwise from the lower left.
        private PointF PointAt(PointF centre, float radius, float fraction)
        {
            // On screen, where Y grows downward, fraction 0 gives 135 degrees (lower left), 0.5
            // gives 270 degrees (straight up) and 1 gives 405 degrees, the same as 45 degrees
            // (lower right).
            double angle = (135.0 + 270.0 * fraction) * Math.PI / 180.0;
            return new PointF(centre.X + (float)(radius * Math.Cos(angle)), centre.Y + (float)(radius * Math.Sin(angle)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Half the smaller side less a 4-pixel margin; a 200 by 150 control gives 75 - 4 = 71.
            float radius = Math.Min(Width, Height) / 2f - 4;
            // Drawing stops when the dial is too small or the range is empty or reversed; that
            // also keeps the needle division below from dividing by zero or a negative span.
            if (radius <= 10 || MaxValue <= MinValue)
                return;
            PointF centre = new PointF(Width / 2f, Height / 2f);
            g.FillEllipse(Brushes.White, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
            g.DrawEllipse(Pens.Gray, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
            // Division counts below 1 are raised to 1, which keeps the fraction and modulo steps
            // below from dividing by zero.
            int majors = Math.Max(1, MajorTickDivisions);
            int minors = Math.Max(1, MinorTickDivisions);
            using (Font font = new Font(Font.FontFamily, Math.Max(1f, TickMarkTextPointSize)))
            {
                // Draws majors times minors plus one ticks; with 10 and 2 that is 21 ticks, where
                // i = 0, 2, ..., 20 are major.
                for (int i = 0; i <= majors * minors; i++)
                {
                    float fraction = (float)i / (majors * minors);
                    bool major = i % minors == 0;
                    // Major ticks start further in (0.82 of the radius) than minor ticks (0.88),
                    // and both end at 0.95.
                    g.DrawLine(major ? Pens.Black : Pens.Gray, PointAt(centre, radius * (major ? 0.82f : 0.88f), fraction), PointAt(centre, radius * 0.95f, fraction));
                    if (major)
                    {
                        // Each major label is the value at that point of the range, so the
                        // defaults give 0, 10, ..., 100; "0.##" shows 12.5 as "12.5" and 10 as
                        // "10".
                        string text = (MinValue + (MaxValue - MinValue) * fraction).ToString("0.##", CultureInfo.CurrentCulture);
                        SizeF size = g.MeasureString(text, font);
                        PointF at = PointAt(centre, radius * 0.66f, fraction);
                        g.DrawString(text, font, Brushes.Black, at.X - size.Width / 2, at.Y - size.Height / 2);
                    }
                }
            }
            // The needle is clamped to the dial; with range 0 to 100, a value of 130 points at
            // 100, -5 points at 0, and 25 gives 0.25, or 202.5 degrees.
            float needle = Math.Max(0f, Math.Min(1f, (_value - MinValue) / (MaxValue - MinValue)));
            using (Pen pen = new Pen(Color.Red, 3f))
                g.DrawLine(pen, centre, PointAt(centre, radius * 0.8f, needle));
            g.FillEllipse(Brushes.Black, centre.X - 5, centre.Y - 5, 10, 10);
        }
    }
}
