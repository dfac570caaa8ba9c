/*
 * Shows two labelled number boxes for the print wizard's copy counts and turns their text into
 * integers on each read, with a non-number read as 0. Each box sits in its own row, so hiding a
 * count collapses its whole row, label included. The validity checks treat a hidden count as valid
 * whatever its text holds, and otherwise accept only 1 to MaximumCopies. The focus methods let a
 * caller send the user back to a failing box with its text selected.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>The print wizard's copy counts: identical copies and serialized labels, each of which can be hidden.</summary>
    public class QuantityPanel : UserControl
    {
        /// <summary>
        /// Upper bound of a valid count, so 100000 fails IsValid.
        /// </summary>
        private const int MaximumCopies = 99999;

        private readonly TextBox _textIdenticalCopies = new TextBox { Width = 80, Text = "1" };
        private readonly TextBox _textSerializedCopies = new TextBox { Width = 80, Text = "1" };
        private readonly StackPanel _identicalCopiesRow;
        private readonly StackPanel _serializedCopiesRow;

        public QuantityPanel()
        {
            // The rows are kept in fields so the Hide properties can collapse the label and the
            // box together.
            _identicalCopiesRow = Row("Identical copies of each label:", _textIdenticalCopies);
            _serializedCopiesRow = Row("Serialized labels:", _textSerializedCopies);
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(_identicalCopiesRow);
            panel.Children.Add(_serializedCopiesRow);
            Content = panel;
        }

        /// <summary>The entered count, or 0 when the text is not a number.</summary>
        public int IdenticalCopies
        {
            get { return Parse(_textIdenticalCopies); }
            set { _textIdenticalCopies.Text = value.ToString(); }
        }

        public int SerializedCopies
        {
            // Parsed the same way as IdenticalCopies: "abc", an empty box or a number too large
            // for int all read as 0.
            get { return Parse(_textSerializedCopies); }
            set { _textSerializedCopies.Text = value.ToString(); }
        }

        public bool HideIdenticalCopies
        {
            // Collapsed and Hidden both read as hidden; the setter only ever uses Collapsed, which
            // also frees the row's space.
            get { return _identicalCopiesRow.Visibility != Visibility.Visible; }
            set { _identicalCopiesRow.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
        }

        public bool HideSerializedCopies
        {
            get { return _serializedCopiesRow.Visibility != Visibility.Visible; }
            set { _serializedCopiesRow.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>A hidden count is always valid; a shown one must be 1 to 99999.</summary>
        public bool IsIdenticalCopiesValid() { return HideIdenticalCopies || IsValid(IdenticalCopies); }
        /// <summary>
        /// For a shown box, "0", "-3" and "100000" fail and "12" passes.
        /// </summary>
        public bool IsSerializedCopiesValid() { return HideSerializedCopies || IsValid(SerializedCopies); }

        /// <summary>
        /// Selecting the text lets the user's next typing replace the rejected value.
        /// </summary>
        public void FocusIdenticalCopies() { _textIdenticalCopies.Focus(); _textIdenticalCopies.SelectAll(); }
        public void FocusSerializedCopies() { _textSerializedCopies.Focus(); _textSerializedCopies.SelectAll(); }

        private static bool IsValid(int copies) { return copies >= 1 && copies <= MaximumCopies; }

        private static int Parse(TextBox textBox)
        {
            int value;
            // TryParse uses the current culture and fails on overflow, giving 0, which IsValid
            // rejects.
            return int.TryParse(textBox.Text, out value) ? value : 0;
        }

        private static StackPanel Row(string label, TextBox textBox)
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 4) };
            row.Children.Add(new Label { Content = label, MinWidth = 180 });
            row.Children.Add(textBox);
            return row;
        }
    }
}
