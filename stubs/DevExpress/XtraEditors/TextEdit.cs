// Stand-in for the control suite's text editor: a TextBox with an edit value, its change event and an optional numeric mask.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit _properties = new RepositoryItemTextEdit();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemTextEdit Properties { get { return _properties; } }

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (EditValueChanged != null)
                EditValueChanged(this, e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // A numeric mask lets through digits, the sign, the decimal separator and control keys only.
            if (_properties.Mask.MaskType == MaskType.Numeric && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
                && e.KeyChar != '-' && e.KeyChar.ToString() != CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
    }
}
