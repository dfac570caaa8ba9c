// Stand-in for the control suite's text editor settings (display/edit formats, mask, look and feel).
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : Component, ISupportInitialize
    {
        private readonly FormatInfo _displayFormat = new FormatInfo();
        private readonly FormatInfo _editFormat = new FormatInfo();
        private readonly MaskProperties _mask = new MaskProperties();
        private readonly UserLookAndFeel _lookAndFeel = new UserLookAndFeel();

        public FormatInfo DisplayFormat { get { return _displayFormat; } }
        public FormatInfo EditFormat { get { return _editFormat; } }
        public MaskProperties Mask { get { return _mask; } }
        public UserLookAndFeel LookAndFeel { get { return _lookAndFeel; } }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
