using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SupportCollector
{
    /// <summary>
    /// A wizard page's text: the body (CustomText), in which web and mail addresses become links
    /// that open when clicked, and a footer line at the bottom (FooterText).
    /// </summary>
    public class HyperLinkTextControl : UserControl
    {
        /// <summary>
        /// The last character of a web link may not be a period, comma, semicolon, colon or closing
        /// parenthesis, so punctuation ending a sentence stays outside the link.
        /// </summary>
        private static readonly Regex LinkPattern = new Regex(@"(https?://|www\.)[^\s""<>]+[^\s""<>.,;:)]|[\w.+-]+@[\w-]+(\.[\w-]+)+");
        private readonly LinkLabel _body = new LinkLabel { Dock = DockStyle.Fill };
        private readonly Label _footer = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 40 };

        public HyperLinkTextControl()
        {
            _body.LinkClicked += OnLinkClicked;
            Controls.Add(_body);
            Controls.Add(_footer);
        }

        public string CustomText
        {
            get { return _body.Text; }
            set
            {
                // Null becomes empty text; clearing Links drops the label's default link that
                // spans the whole text, leaving only the matches.
                _body.Text = value ?? string.Empty;
                _body.Links.Clear();
                foreach (Match match in LinkPattern.Matches(_body.Text))
                    _body.Links.Add(match.Index, match.Length, match.Value);
            }
        }

        public string FooterText
        {
            get { return _footer.Text; }
            set { _footer.Text = value; }
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target = (string)e.Link.LinkData;
            if (target.Contains("@") && !target.Contains("://"))
                target = "mailto:" + target;
            else if (target.StartsWith("www."))
                target = "http://" + target;
            // A target that cannot be opened is ignored.
            try { Process.Start(target); }
            catch (Exception) { }
        }
    }
}
