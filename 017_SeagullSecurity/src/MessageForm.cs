/*
 * Shows a message dialog with an icon, a title, a read-only wrapped message and up to three result
 * buttons, plus a tool strip button that copies the dialog's text to the clipboard. The
 * constructor builds the designer controls and fills in the text. It then assigns button labels
 * and results through InitializeButtons and AddRange, picks the icon, and finally resizes the form
 * to fit the measured message. Each used button's Tag holds its default label, which
 * ResultButton_Click looks up in m_resultButtons to set DialogResult before closing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Seagull.Security.Properties;

namespace Seagull.Security
{
        public class MessageForm : Form
        {
            #region Public Type Declarations
            /// <summary>
            /// Button sets the dialog offers; each value selects a fixed list of label/result pairs
            /// in InitializeButtons.
            /// </summary>
            public enum CustomMessageBoxButtons : int
            {
                OK,
                OKCancel,
                AbortRetryIgnore,
                YesNoCancel,
                YesNo,
                RetryCancel
            }
            #endregion

            #region Private Type Declarations
            #endregion

            #region Static public members
            /// <summary>
            /// Images used by InitializeIcons. These are public static fields, so assigning a
            /// different bitmap changes it for every dialog created afterwards.
            /// </summary>
            public static Bitmap ERROR_ICON = Resources.error_hires;
            public static Bitmap INFORMATION_ICON = Resources.Information_hires;
            public static Bitmap QUESTION_ICON = Resources.Question_hires;
            public static Bitmap WARNING_ICON = Resources.Warning_hires;

            /// <summary>
            /// Each pair couples a localized button label with the DialogResult that button
            /// returns. The label also becomes the button's Tag and its lookup key in
            /// m_resultButtons, so the pairs used on one dialog must have distinct labels, or the
            /// Add in AddRange throws.
            /// </summary>
            public static KeyValuePair<string, DialogResult> ABORT_BUTTON = new KeyValuePair<string, DialogResult>(Resources.Abort_Hotkeyed, DialogResult.Abort);
            public static KeyValuePair<string, DialogResult> OK_BUTTON = new KeyValuePair<string, DialogResult>(Resources.OK, DialogResult.OK);
            public static KeyValuePair<string, DialogResult> CANCEL_BUTTON = new KeyValuePair<string, DialogResult>(Resources.Cancel, DialogResult.Cancel);
            public static KeyValuePair<string, DialogResult> RETRY_BUTTON = new KeyValuePair<string, DialogResult>(Resources.Retry_Hotkeyed, DialogResult.Retry);
            public static KeyValuePair<string, DialogResult> IGNORE_BUTTON = new KeyValuePair<string, DialogResult>(Resources.Ignore_Hotkeyed, DialogResult.Ignore);
            public static KeyValuePair<string, DialogResult> YES_BUTTON = new KeyValuePair<string, DialogResult>(Resources.Yes_Hotkeyed, DialogResult.Yes);
            public static KeyValuePair<string, DialogResult> NO_BUTTON = new KeyValuePair<string, DialogResult>(Resources.No_Hotkeyed, DialogResult.No);
            #endregion

            #region Private fields
            private CustomMessageBoxButtons m_messageBoxButtons;
            /// <summary>
            /// Button slots in left-to-right order (left, center, right). AddRange fills them from
            /// the right end.
            /// </summary>
            private Button[] m_buttons;
            /// <summary>
            /// Maps a button's Tag label to the result returned when that button is clicked.
            /// </summary>
            private Dictionary<string, DialogResult> m_resultButtons;
            #endregion

            #region Designer content
            private System.ComponentModel.IContainer components;

            #endregion

            #region Constructor
            public MessageForm(MessageBoxIcon icon, CustomMessageBoxButtons buttons, string title, string description, params string[] buttonTexts)
                {
                    // Must run first: every control used below exists only after this call.
                    InitializeComponent();

                    m_toolStripCopyTextButton.Image = Resources.CopyButton;

                    m_toolStrip.Renderer = new ToolStripRendererNoBorder();

                    this.Text = title;
                    m_messageText.Text = description;
                    m_resultButtons = new Dictionary<string, DialogResult>();
                    // Both m_resultButtons and m_buttons must be set before InitializeButtons,
                    // because AddRange writes into them.
                    m_buttons = new Button[] { m_leftButton, m_centerButton, m_rightButtons };
                    InitializeButtons(buttons, buttonTexts);                
                    InitializeIcons(icon);

                    // Comes last because it measures the final message text against the final text
                    // box width.
                    SetFormHeightAndSizeText();

                }
            #endregion
            #region Public Properties
            #endregion

            #region Private/protected methods
            #region Event handlers
            /// <summary>
            /// Starts from DialogResult.None, so a sender that is not a button with a known Tag
            /// still closes the form, but with no result. The lookup uses Tag rather than Text, so
            /// labels overridden through buttonTexts still map to their original result.
            /// </summary>
            private void ResultButton_Click(object sender, EventArgs e)
                {
                    Button resultButton = sender as Button;
                
                    DialogResult = DialogResult.None;
                
                    if(resultButton != null && m_resultButtons.ContainsKey(resultButton.Tag as string))
                    {
                        DialogResult = m_resultButtons[resultButton.Tag as string];
                    }

                    this.Close();
                }

                private void m_toolStripCopyTextButton_Click(object sender, System.EventArgs e)
                {
                    CopyMessageToClipboard();
                }
            #endregion

                /// <summary>
                /// Measures the message wrapped at the text box width and fits the text box, and if
                /// needed the form, to that height.
                /// </summary>
                private void SetFormHeightAndSizeText()
                {
                    Graphics g = m_messageText.CreateGraphics();

                    SizeF sz = g.MeasureString(m_messageText.Text, m_messageText.Font, m_messageText.Width);

                    // resize the text control to be the same as the text control
                    int szHeight = Convert.ToInt32(Math.Ceiling(sz.Height));

                    // if the message box is smaller than the 32x32 rectangles, don't change the size, recenter the text
                    if(szHeight < m_pictureBox.Height)
                    {
                        // Text shorter than the icon: moves the text down by half the difference
                        // so it is centred against the icon. For example, an icon 32 high and text
                        // 16 high moves the text down 8 pixels. The box is then shrunk to the text
                        // height.
                        Point p = m_messageText.Location;
                        p.Y += (Convert.ToInt32(m_pictureBox.Height) - Convert.ToInt32(sz.Height)) / 2;
                        m_messageText.Location = p;

                        // make the text the same size as the text control
                        int subtractFromMsgbox = m_messageText.Height - szHeight;
                        m_messageText.Height -= subtractFromMsgbox;
                    }

                    // the text is taller than the text control; grow it
                    else
                    {
                        // Otherwise, grows the box and the form by the shortfall plus 4 pixels;
                        // for example, text measuring 50 in a 40-high box adds 14. When the box is
                        // taller than the text, this amount is negative and shrinks both.
                        int addToMsgbox = szHeight - m_messageText.Height + 4; // 4 for 2x2 pixels padding

                        // grow the form as well as the text
                        this.Height += addToMsgbox;
                        m_messageText.Height += addToMsgbox;
                    }
                    g.Dispose();
                }

                /// <summary>
                /// Sets labels and results for the chosen set; a value outside the six named ones
                /// adds no buttons. Non-empty buttonTexts entries then replace the Text of the
                /// left, center and right slots by position, whichever slots the set uses. For
                /// example, YesNo with { "", "Save" } relabels the center Yes button as Save. Null,
                /// empty or missing entries keep the default label.
                /// </summary>
                private void InitializeButtons(CustomMessageBoxButtons buttons, params string[] buttonTexts)
                {
                    m_messageBoxButtons = buttons;

                    switch(buttons)
                    {
                        case CustomMessageBoxButtons.AbortRetryIgnore:
                            AddRange(ABORT_BUTTON, RETRY_BUTTON, IGNORE_BUTTON);
                            break;
                        case CustomMessageBoxButtons.OK:
                            AddRange(OK_BUTTON);
                            break;
                        case CustomMessageBoxButtons.OKCancel:
                            AddRange(OK_BUTTON, CANCEL_BUTTON);
                            break;
                        case CustomMessageBoxButtons.RetryCancel:
                            AddRange(RETRY_BUTTON, CANCEL_BUTTON);
                            break;
                        case CustomMessageBoxButtons.YesNo:
                            AddRange(YES_BUTTON, NO_BUTTON);
                            break;
                        case CustomMessageBoxButtons.YesNoCancel:
                            AddRange(YES_BUTTON, NO_BUTTON, CANCEL_BUTTON);
                            break;
                    }

                    if(buttonTexts == null || buttonTexts.Length == 0)
                    {
                        return;
                    }

                    if(!string.IsNullOrEmpty(buttonTexts[0]))
                    {
                        m_leftButton.Text = buttonTexts[0];
                    }

                    if(buttonTexts.Length < 2)
                    {
                        return;
                    }

                    if(!string.IsNullOrEmpty(buttonTexts[1]))
                    {
                        m_centerButton.Text = buttonTexts[1];
                    }

                    if(buttonTexts.Length < 3)
                    {
                        return;
                    }

                    if(!string.IsNullOrEmpty(buttonTexts[2]))
                    {
                        m_rightButtons.Text = buttonTexts[2];
                    }
                }

                /// <summary>
                /// Places n buttons in the last n slots so they stay right-aligned. For OKCancel (n
                /// = 2), OK goes to slot 3 - 2 + 0 = 1 (center) and Cancel to slot 2 (right). Tab
                /// order follows placement order.
                /// </summary>
                private void AddRange(params KeyValuePair<string, DialogResult>[] buttonInfo)
                {
                    Button b;
                    for(int i = 0; i < buttonInfo.Length; i++)
                    {
                        b = m_buttons[m_buttons.Length - buttonInfo.Length + i];
                        b.Text = buttonInfo[i].Key;
                        b.Tag = buttonInfo[i].Key;
                        b.TabIndex = i;
                        b.Visible = true;

                        // The click handler is attached only to the slots in use. AddRange runs at
                        // most once per dialog, so each handler is attached once.
                        b.Click += new EventHandler(ResultButton_Click);
                        m_resultButtons.Add(buttonInfo[i].Key, buttonInfo[i].Value);
                    }

                    // The first placed button answers Enter and the right slot always answers
                    // Escape; with OK alone, both keys press OK.
                    this.AcceptButton = m_buttons[m_buttons.Length - buttonInfo.Length];
                    this.CancelButton = m_buttons[m_buttons.Length - 1];
                }

                /// <summary>
                /// Error and Stop share Hand's value, Information shares Asterisk's, and Warning
                /// shares Exclamation's, so every named icon falls into one of these cases. None
                /// hides the picture box instead of showing it empty.
                /// </summary>
                private void InitializeIcons(MessageBoxIcon icon)
                {
                    switch(icon)
                    {
                        case MessageBoxIcon.Hand:
                            m_pictureBox.Image = ERROR_ICON;
                            break;
                        case MessageBoxIcon.Asterisk:
                            m_pictureBox.Image = INFORMATION_ICON;
                            break;
                        case MessageBoxIcon.Question:
                            m_pictureBox.Image = QUESTION_ICON;
                            break;
                        case MessageBoxIcon.Exclamation:
                            m_pictureBox.Image = WARNING_ICON;
                            break;
                        case MessageBoxIcon.None:
                            m_pictureBox.Visible = false;
                            break;
                    }
                }

                /// <summary>
                /// Builds plain text from the title, the message and the Text of each visible
                /// button, for example "Title\r\nMessage\r\nYes / No".
                /// </summary>
                private void CopyMessageToClipboard()
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(this.Text + "\r\n");
                    sb.Append(m_messageText.Text + "\r\n");
                    bool appended = false;
                    for(int i = 0; i < m_buttons.Length; i++)
                    {
                        if(m_buttons[i].Visible)
                        {
                            if(appended)
                            {
                                sb.Append(" / ");
                            }
                            appended = true;
                            sb.Append(m_buttons[i].Text);
                        }
                    }
                    // Clipboard.SetText can throw, for example when the clipboard is held by
                    // another process; the copy is then dropped without notice.
                    try
                    {
                        Clipboard.SetText(sb.ToString());
                    }
                    catch(Exception)
                    {
                        // Not much we can do...fail silently.
                    }
                }
                #endregion
                #region IDisposable Members
                /// <summary>
                /// Disposes the designer components container when disposing is true; the base Form
                /// disposes the child controls.
                /// </summary>
                protected override void Dispose( bool disposing )
                {
                    if( disposing )
                    {
                        if( components != null )
                            components.Dispose();
                    }
                    base.Dispose( disposing );
                }
                #endregion
                /// <summary>
                /// Designer layout. ApplyResources loads each control's properties from the form's
                /// resources. The table layout puts the copy tool strip and the left, center and
                /// right buttons in columns 1 to 4 of row 1, matching the order of m_buttons.
                /// Layout stays suspended while the controls are added.
                /// </summary>
                private void InitializeComponent() {
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageForm));
                    this.m_groupBox = new System.Windows.Forms.GroupBox();
                    this.m_centerButton = new System.Windows.Forms.Button();
                    this.m_pictureBox = new System.Windows.Forms.PictureBox();
                    this.m_leftButton = new System.Windows.Forms.Button();
                    this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                    this.m_rightButtons = new System.Windows.Forms.Button();
                    this.m_toolStrip = new System.Windows.Forms.ToolStrip();
                    this.m_toolStripCopyTextButton = new System.Windows.Forms.ToolStripButton();
                    this.m_messageText = new System.Windows.Forms.TextBox();
                    ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
                    this.m_tableLayoutPanel.SuspendLayout();
                    this.m_toolStrip.SuspendLayout();
                    this.SuspendLayout();
                    // 
                    // m_groupBox
                    // 
                    resources.ApplyResources(this.m_groupBox, "m_groupBox");
                    this.m_groupBox.Name = "m_groupBox";
                    this.m_groupBox.TabStop = false;
                    // 
                    // m_centerButton
                    // 
                    resources.ApplyResources(this.m_centerButton, "m_centerButton");
                    this.m_centerButton.Name = "m_centerButton";
                    this.m_centerButton.UseVisualStyleBackColor = true;
                    // 
                    // m_pictureBox
                    // 
                    resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
                    this.m_pictureBox.Name = "m_pictureBox";
                    this.m_pictureBox.TabStop = false;
                    // 
                    // m_leftButton
                    // 
                    resources.ApplyResources(this.m_leftButton, "m_leftButton");
                    this.m_leftButton.Name = "m_leftButton";
                    this.m_leftButton.UseVisualStyleBackColor = true;
                    // 
                    // m_tableLayoutPanel
                    // 
                    resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
                    this.m_tableLayoutPanel.Controls.Add(this.m_rightButtons, 4, 1);
                    this.m_tableLayoutPanel.Controls.Add(this.m_centerButton, 3, 1);
                    this.m_tableLayoutPanel.Controls.Add(this.m_leftButton, 2, 1);
                    this.m_tableLayoutPanel.Controls.Add(this.m_toolStrip, 1, 1);
                    this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
                    // 
                    // m_rightButtons
                    // 
                    resources.ApplyResources(this.m_rightButtons, "m_rightButtons");
                    this.m_rightButtons.Name = "m_rightButtons";
                    this.m_rightButtons.UseVisualStyleBackColor = true;
                    // 
                    // m_toolStrip
                    // 
                    this.m_toolStrip.BackColor = System.Drawing.SystemColors.Control;
                    this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
                    this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripCopyTextButton});
                    resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
                    this.m_toolStrip.Name = "m_toolStrip";
                    this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
                    // 
                    // m_toolStripCopyTextButton
                    // 
                    this.m_toolStripCopyTextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                    resources.ApplyResources(this.m_toolStripCopyTextButton, "m_toolStripCopyTextButton");
                    this.m_toolStripCopyTextButton.Name = "m_toolStripCopyTextButton";
                    this.m_toolStripCopyTextButton.Click += new System.EventHandler(this.m_toolStripCopyTextButton_Click);
                    // 
                    // m_messageText
                    // 
                    this.m_messageText.BackColor = System.Drawing.SystemColors.Control;
                    this.m_messageText.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    resources.ApplyResources(this.m_messageText, "m_messageText");
                    this.m_messageText.Name = "m_messageText";
                    this.m_messageText.ReadOnly = true;
                    this.m_messageText.TabStop = false;
                    // 
                    // MessageForm
                    // 
                    resources.ApplyResources(this, "$this");
                    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                    this.Controls.Add(this.m_messageText);
                    this.Controls.Add(this.m_groupBox);
                    this.Controls.Add(this.m_pictureBox);
                    this.Controls.Add(this.m_tableLayoutPanel);
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                    this.MaximizeBox = false;
                    this.MinimizeBox = false;
                    this.Name = "MessageForm";
                    this.ShowInTaskbar = false;
                    ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
                    this.m_tableLayoutPanel.ResumeLayout(false);
                    this.m_tableLayoutPanel.PerformLayout();
                    this.m_toolStrip.ResumeLayout(false);
                    this.m_toolStrip.PerformLayout();
                    this.ResumeLayout(false);
                    this.PerformLayout();
                }

        private System.Windows.Forms.GroupBox m_groupBox;
        private System.Windows.Forms.Button m_centerButton;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private System.Windows.Forms.Button m_leftButton;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.Button m_rightButtons;
        private System.Windows.Forms.ToolStrip m_toolStrip;
        private System.Windows.Forms.ToolStripButton m_toolStripCopyTextButton;
        private System.Windows.Forms.TextBox m_messageText;
    }
}
