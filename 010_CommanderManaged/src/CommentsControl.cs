/*
 * Edits a comment text and a popup check state while keeping a private copy of both values. DataIn
 * clones its input and loads the controls, the change handlers write each edit back to that copy,
 * and DataOut returns a fresh clone of it. DataIn must run before DataOut, since the copy is null
 * until then.
 */
using System;
using System.Windows.Forms;

namespace Commander.Managed
{
    public partial class CommentsControl : UserControl
    {
        public class CommentsParam : ICloneable
        {
            public string sTaskListComments;
            public CheckState cbPopup;

            public object Clone()
            {
                CommentsParam Clone = new CommentsParam();
                Clone.sTaskListComments = this.sTaskListComments;
                Clone.cbPopup = this.cbPopup;
         
                return Clone;
            }
        }

        public CommentsControl()
        {
            InitializeComponent();
        }

        public void DataIn(CommentsParam inParam)
        {
            // The copy is assigned before the controls are set, because setting them raises the
            // change handlers, which write into it.
            m_commentsParam = inParam.Clone() as CommentsParam;

            m_cbPopupComments.CheckState = inParam.cbPopup;
            m_rbComments.Text = inParam.sTaskListComments;
        }

        public void DataOut(ref CommentsParam outParam)
        {
            // A clone is handed out, so later edits in the control leave the caller's object
            // unchanged.
            outParam = m_commentsParam.Clone() as CommentsParam;            
        }

        CommentsParam m_commentsParam;

        private void m_rbComments_TextChanged(object sender, EventArgs e)
        {
            RichTextBox rb = (RichTextBox)sender;
            m_commentsParam.sTaskListComments = rb.Text;
        }

        private void m_cbPopupComments_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            m_commentsParam.cbPopup = cb.CheckState;
        }
    }
}
