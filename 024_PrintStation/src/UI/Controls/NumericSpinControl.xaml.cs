using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PrintStation.UI.Controls
{
    /// <summary>A numeric up/down control for numeric input.</summary>
    public partial class NumericSpinControl : UserControl
    {
        /// <summary>Gets or sets the current numeric value.</summary>
        public int Value
        {
            // Setting Value applies no range coercion. Only the arrow keys, the spinner and
            // leaving the text box keep it within MinimumValue and MaximumValue.
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        /// <summary>Defines the current value dependency property.</summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
                                      "Value", typeof(int), typeof(NumericSpinControl),
                                      new FrameworkPropertyMetadata(1));

        /// <summary>Gets or sets the current max length of the input text.</summary>
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }
        /// <summary>Defines the max length dependency property.</summary>
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register(
                                      "MaxLength", typeof(int), typeof(NumericSpinControl),
                                      new FrameworkPropertyMetadata(4));

        /// <summary>Gets or sets the current minimum value.</summary>
        public int MinimumValue
        {
            get { return (int)GetValue(MinimumValueProperty); }
            set { SetValue(MinimumValueProperty, value); }
        }
        /// <summary>Defines the current minimum value dependency property.</summary>
        public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.Register(
                                      "MinimumValue", typeof(int), typeof(NumericSpinControl),
                                      new FrameworkPropertyMetadata(1));

        /// <summary>Gets or sets the current maximum value.</summary>
        public int MaximumValue
        {
            // Both bounds default to 1, so only 1 is reachable until the owner sets a range.
            get { return (int)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }
        /// <summary>Defines the current maximum value dependency property.</summary>
        public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register(
                                      "MaximumValue", typeof(int), typeof(NumericSpinControl),
                                      new FrameworkPropertyMetadata(1));

        /// <summary>The current spinner</summary>
        private int SpinnerValue
        {
            // The spinner works in double; the cast to int drops any fraction.
            get { return (int)_spinner.Value; }
            set { _spinner.Value = value; }
        }

        /// <summary>Used to determine whether to skip event handling.</summary>
        private bool _skipValueChangeEvent = false;

        /// <summary>Initializes the numeric control.</summary>
        public NumericSpinControl()
        {
            // Bindings inside the grid resolve against this control's own dependency properties.
            InitializeComponent();

            // Set the data context to this class.
            _mainGrid.DataContext = this;
        }

        /// <summary>Allows only numeric input.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void NumbersOnly_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any typed text containing a non-digit is rejected, so a minus sign cannot be
            // entered.
            e.Handled = !IsTextAllowed(e.Text);
            base.OnPreviewTextInput(e);
        }

        /// <summary>Allows only numeric pasting.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void NumbersOnly_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Non-text data is refused, and so is text containing any non-digit. Digit-only pastes
            // can still be out of range; that is handled when the text box loses focus.
            if (e.DataObject.GetDataPresent(typeof(System.String)))
            {
                String text = (String)e.DataObject.GetData(typeof(System.String));
                if (!IsTextAllowed(text))
                    e.CancelCommand();
            }
            else
                e.CancelCommand();
        }

        /// <summary>Set focus to the part of the control that was clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void NumericSpinControl_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus is redirected only when the control itself, not one of its children, receives
            // it. This keeps focus on the text box from looping back here.
            if (e.OriginalSource == sender)
            {
                // Give focus to the input text field.
                _textNumber.Focus();

                // Select the entire text contents.
                _textNumber.SelectAll();

                // Prevent the focus from propagating via the dependency property.
                e.Handled = true;
            }
        }

        /// <summary>Refresh the value and set the enabled state when loaded.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void NumericSpinControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A disabled control shows empty text instead of its value.
            bool isEnabled = (bool)GetValue(IsEnabledProperty);
            _textNumber.Text = isEnabled ? Value.ToString() : "";
        }

        /// <summary>Select all of the text when clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void TextNumber_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.OriginalSource == sender)
            {
                // Select the entire text contents.
                _textNumber.SelectAll();

                // Prevent the focus from propagating via the dependency property.
                e.Handled = true;
            }
        }

        /// <summary>Implements arrow keys to select and increment/decrement values.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void TextNumber_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Detect up arrow.
            if (e.Key == Key.Up)
            {
                // Increase in value.
                if (Value < MaximumValue)
                    Value += 1;

                // Select all text.
                _textNumber.SelectAll();

                // Prevent PrintStationMainwindow from seeing key press.
                e.Handled = true;
            }

            // Detect down arrow.
            else if (e.Key == Key.Down)
            {
                // Decrease in value.
                if (Value > MinimumValue)
                    Value -= 1;

                // Select all text.
                _textNumber.SelectAll();

                // Prevent PrintStationMainwindow from seeing key press.
                e.Handled = true;
            }
        }

        /// <summary>Provide a method for overriding base properties.</summary>
        /// <param name="e">Provides access to event arguments.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Check if this is the IsEnabled property.
            if (e.Property.Name == "IsEnabled")
            {
                // Update member controls based on IsEnabled state.
                bool isEnabled = (bool)GetValue(IsEnabledProperty);
                // IsEnabled is mirrored onto the inner parts. Disabling clears only the displayed
                // text; Value is kept and shown again when re-enabled.
                _spinner.IsEnabled = isEnabled;
                _textNumber.IsEnabled = isEnabled;
                _textNumber.Text = isEnabled ? Value.ToString() : "";
            }
            // The base call keeps the normal property-change handling for every property,
            // including IsEnabled.
            base.OnPropertyChanged(e);
        }

        /// <summary>Called when the spinner changes value.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void Spinner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Check if the next event should be skipped.
            if (_skipValueChangeEvent)
            {
                // Reset flag
                _skipValueChangeEvent = false;

                // Skip processing this event.
                return;
            }

            // Only the direction of the spinner's change is used. Value moves by one and stays
            // within MinimumValue and MaximumValue, whatever step size the spinner has.
            if (e.NewValue > e.OldValue)
                DecreaseValue();
            else if (e.NewValue < e.OldValue)
                IncreaseValue();

            // Update the text box to the new value.
            _textNumber.Text = Value.ToString();

            // Set the skip flag in case the spinner changes value after this call.
            _skipValueChangeEvent = true;

            // Set the spinner control to the updated value.
            SpinnerValue = Value;
        }

        /// <summary>Implements when the text control is left.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void TextNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            // Any parse failure, whether from empty text or a number beyond int range, restores
            // the spinner's last value in the text box.
            try
            {
                // Update the value only if the input is valid.
                int newValue = int.Parse(_textNumber.Text);
                if (newValue >= MinimumValue && newValue <= MaximumValue)
                {
                    Value = newValue;

                    // Don't allow the spinner to fire an event while synchronizing.
                    _skipValueChangeEvent = true;
                    SpinnerValue = Value;
                }
                else
                    _textNumber.Text = SpinnerValue.ToString();
            }
            catch
            {
                // Example: the text 99999999999 overflows int, so parsing throws and the text
                // reverts to the spinner's value.
                _textNumber.Text = SpinnerValue.ToString();
            }
        }

        /// <summary>Determines whether the given text is numeric.</summary>
        /// <param name="text">The text to analyze.</param>
        /// <returns>Returns whether or not the text is numeric.</returns>
        private bool IsTextAllowed(string text)
        {
            // Empty text passes because no character fails the check. char.IsDigit also accepts
            // non-ASCII decimal digits, which int.Parse rejects, so such text reverts when the
            // text box loses focus.
            bool returnValue = true;
            char[] characters = text.ToCharArray();
            foreach (char character in characters)
                returnValue &= char.IsDigit(character);
            return returnValue;
        }

        /// <summary>Determines whether the current text contents is valid.</summary>
        /// <returns>Whether the text is a valid entry or not.</returns>
        public bool IsValid()
        {
            // Empty text is invalid regardless of Value.
            if (_textNumber.Text.Length == 0)
                return false;
            else if (Value < MinimumValue)
                return false;
            else if (Value > MaximumValue)
                return false;
            else
                return true;
        }

        /// <summary>Increases the value by 1, to a maximum of MaximumValue</summary>
        private void IncreaseValue()
        {
            // Increment the value.
            if (Value < MaximumValue)
                Value += 1;
        }

        /// <summary>Decreases the value by 1, to a minimum of MinimumValue</summary>
        private void DecreaseValue()
        {
            // Decrement the value.
            if (Value > MinimumValue)
                Value -= 1;
        }
    }
}
