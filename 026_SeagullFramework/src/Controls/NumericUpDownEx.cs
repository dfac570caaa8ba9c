namespace Seagull.Framework.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A numeric up-down control that asks before the user changes its value (buttons, arrow keys
    /// or typed text); a handler of ValueChanging may cancel the change.
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        public event CancelEventHandler ValueChanging;

        public override void UpButton()
        {
            if (AllowChange())
                base.UpButton();
        }

        public override void DownButton()
        {
            if (AllowChange())
                base.DownButton();
        }

        protected override void ValidateEditText()
        {
            if (UserEdit && !AllowChange())
            {
                UserEdit = false;
                UpdateEditText();
                return;
            }
            base.ValidateEditText();
        }

        private bool AllowChange()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (ValueChanging != null)
                ValueChanging(this, e);
            return !e.Cancel;
        }
    }
}
