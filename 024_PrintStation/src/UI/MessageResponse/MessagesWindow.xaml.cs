using Seagull.BarTender.Print;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace PrintStation.UI.MessageResponse
{
    /// <summary>Dialog window to show BarTender print messages.</summary>
    public partial class MessagesWindow : Window
    {
        /// <summary>The maximum initial window height.</summary>
        private const int MaxStartupHeight = 480;
        /// <summary>Index of the window style value.</summary>
        private const int GWL_STYLE = -16;
        /// <summary>Window style of the maximize box.</summary>
        private const long WS_MAXIMIZEBOX = 0x10000;
        /// <summary>Window style of the minimize box.</summary>
        private const long WS_MINIMIZEBOX = 0x20000;
        /// <summary>User application data.</summary>
        private Support.AppData _appData;

        /// <summary>Initialization constructor.</summary>
        /// <param name="title">The window title.</param>
        /// <param name="messages">The BarTender messages.</param>
        /// <param name="appData">The user application data.</param>
        public MessagesWindow(string title, Messages messages, Support.AppData appData)
        {
            InitializeComponent();

            // Update the title.
            _labelTitle.Text = title;
            // Restores the width saved by the OK button, so the dialog reopens at the width the
            // operator last left it.
            Width = appData.LastMessageWindowWidth;

            // Save the parameter's to class fields.
            _appData = appData;

            // Show the messages.
            _messagesPanel.SetMessages(messages, appData.MessageSeverityLevel);
        }

        /// <summary>Gets whether the window as at least one message.</summary>
        public bool HasMessages { get { return _messagesPanel.HasMessages; } }

        /// <summary>Called when the OK button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The width is remembered only when the dialog closes through OK; any other way of
            // closing keeps the previous value.
            _appData.LastMessageWindowWidth = ActualWidth;
            Close();
        }

        /// <summary>Called when the Copy button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonCopy_Click(object sender, RoutedEventArgs e)
        {
            _messagesPanel.CopyMessagesToClipboard();
        }

        /// <summary>Called when the window is loaded.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Adjust the window height and position.
            if (ActualHeight > MaxStartupHeight)
            {
                // Set manual window size.
                SizeToContent = SizeToContent.Manual;
                // Only the startup height is capped at MaxStartupHeight; content that fits keeps
                // its size-to-content height and its original position.
                Height = MaxStartupHeight;

                // Center the window on the owner window.
                Left = Owner.Left + (Owner.ActualWidth - ActualWidth) / 2;
                // Height is used rather than ActualHeight because ActualHeight still holds the
                // taller uncapped value until layout runs again. Owner must be set whenever
                // content exceeds the cap. Example: owner Top 100 and height 800 give Top = 100 +
                // (800 - 480) / 2 = 260.
                Top = Owner.Top + (Owner.ActualHeight - Height) / 2;
            }

            // Remove the minimize and maximize boxes from the window style.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            // This runs in Loaded so the native handle already exists. The int style widens to
            // long, both box bits are masked off, and the cast back to int keeps the low 32 bits.
            long windowStyle = GetWindowLong(hWnd, GWL_STYLE);
            SetWindowLong(hWnd, GWL_STYLE,
                (int)(windowStyle & ~WS_MINIMIZEBOX & ~WS_MAXIMIZEBOX));
        }

        #region Win32 API

        /// <summary>Native function.</summary>
        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        /// <summary>Native function.</summary>
        [DllImport("user32.dll")]
        internal static extern int GetWindowLong(IntPtr hwnd, int index);

        #endregion
    }
}
