// Stand-in for the control suite's editors used by the history viewer: combo, image combo, time, date, spin, memo, picture editors and buttons (WinForms controls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinRight, SpinLeft, SpinUp, SpinDown, Minus, Plus, Redo, Delete, Undo, OK, Search, Clear, DropDown }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) { base.AddRange(buttons); }
    }

    /// <summary>An image combo item: its caption, its value and the image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] items) { base.AddRange(items); }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public ImageComboBoxItem GetItem(object value) { return Find(i => Equals(i.Value, value)); }
    }

    public class ComboBoxItemCollection : List<object>
    {
        public event EventHandler Changed;
        public void AddRange(object[] items) { base.AddRange(items); OnChanged(); }
        public new void Add(object item) { base.Add(item); OnChanged(); }
        public new void Clear() { base.Clear(); OnChanged(); }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings shared by the text-based repository items.</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public TextEditStyles TextEditStyle { get; set; }
        public bool ReadOnly { get; set; }
        public string NullText { get; set; }
        public bool AutoHeight { get; set; }
        public bool AllowFocused { get; set; } = true;
        public BorderStyles Border { get; set; }
        public event EventHandler EditValueChanged;
        internal void RaiseEditValueChanged(object sender) { if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool AutoComplete { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool CaseSensitiveSearch { get; set; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public bool AllowMouseWheel { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public bool IsFloatValue { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        public bool IsFloatValue { get; set; } = true;
    }

    public class RepositoryItemMemoExEdit : RepositoryItemButtonEdit
    {
        public Size PopupFormSize { get; set; }
        public ScrollBars ScrollBars { get; set; }
        public bool ShowIcon { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItemButtonEdit
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public PictureAlignment PictureAlignment { get; set; }
    }

    public enum PictureAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A drop-down list of its properties' items.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            // DropDownList here limits the value to the listed items and ignores
            // Properties.TextEditStyle, whereas the suite's combo lets the user type free text by
            // default.
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties.Items.Changed += (s, e) => { object selected = SelectedItem; base.Items.Clear(); foreach (object item in Properties.Items) base.Items.Add(item); if (selected != null && base.Items.Contains(selected)) SelectedItem = selected; };
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemComboBox Properties { get; } = new RepositoryItemComboBox();
        public object EditValue { get { return SelectedItem; } set { SelectedItem = value; } }
        public event EventHandler EditValueChanged { add { SelectedIndexChanged += value; } remove { SelectedIndexChanged -= value; } }
        public object StyleController { get; set; }
    }

    /// <summary>A time editor: a date-time picker showing the time only.</summary>
    public class TimeEdit : DateTimePicker
    {
        public TimeEdit() { Format = DateTimePickerFormat.Time; ShowUpDown = true; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemTimeEdit Properties { get; } = new RepositoryItemTimeEdit();
        public DateTime Time { get { return Value; } set { Value = value; } }
        /// <summary>
        /// A null or non-DateTime value is ignored here, so the editor cannot be cleared, while the
        /// suite's editors accept null as an empty value.
        /// </summary>
        public object EditValue { get { return Value; } set { if (value is DateTime) Value = (DateTime)value; } }
        public object StyleController { get; set; }
    }

    /// <summary>A date editor: a date-time picker showing the date.</summary>
    public class DateEdit : DateTimePicker
    {
        public DateEdit() { Format = DateTimePickerFormat.Short; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();
        public DateTime DateTime { get { return Value; } set { Value = value; } }
        /// <summary>
        /// As in TimeEdit, null is ignored rather than clearing the date.
        /// </summary>
        public object EditValue { get { return Value; } set { if (value is DateTime) Value = (DateTime)value; } }
        public object StyleController { get; set; }
    }

    public class SimpleButton : Button
    {
        /// <summary>
        /// Only stored: nothing shows this tooltip on hover, as the suite's button does.
        /// </summary>
        public SuperToolTip SuperTip { get; set; } = new SuperToolTip();
        public object StyleController { get; set; }
    }

    /// <summary>A picture box with its settings, shown zoomed to fit.</summary>
    public class PictureEdit : PictureBox
    {
        /// <summary>
        /// Here the picture is always zoomed, and Properties.SizeMode and ShowMenu have no effect.
        /// The suite's editor follows SizeMode and offers a load, save and clipboard menu when
        /// ShowMenu is set.
        /// </summary>
        public PictureEdit() { SizeMode = PictureBoxSizeMode.Zoom; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();
        public object EditValue { get { return Image; } set { Image = value as Image; } }
    }

    public enum StringId { PictureEditSaveFileTitle, PictureEditOpenFileTitle }

    /// <summary>The editors' texts.</summary>
    public class Localizer
    {
        public static Localizer Active { get; set; } = new Localizer();
        public virtual string GetLocalizedString(StringId id)
        {
            return id == StringId.PictureEditSaveFileTitle ? "Save As" : "Open";
        }
    }
}

namespace DevExpress.Utils
{
    public class ImageCollectionStreamer
    {
    }

    /// <summary>A list of images addressed by index.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { if (container != null) container.Add(this); }
        public List<Image> Images { get; } = new List<Image>();
        /// <summary>
        /// Only stored: no images are read from the stream here, unlike the suite, where it holds
        /// the designer's serialized images.
        /// </summary>
        public ImageCollectionStreamer ImageStream { get; set; }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }
        public void AddImage(Image image) { Images.Add(image); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>A context menu item: caption, image, enabled state, tag and click.</summary>
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) { Caption = caption; Click += click; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public event EventHandler Click;
        public void PerformClick() { if (Click != null && Enabled) Click(this, EventArgs.Empty); }
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
    }

    public class DXPopupMenu : DXMenuItem
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        /// <summary>Shows the items as a context menu.</summary>
        public void Show(Control control, Point location)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (DXMenuItem item in Items)
            {
                DXMenuItem current = item;
                if (item.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                ToolStripItem shown = strip.Items.Add(item.Caption, item.Image, (s, e) => current.PerformClick());
                shown.Enabled = item.Enabled;
            }
            strip.Show(control, location);
        }
    }
}
