/*
 * Builds, in code, a non-interactive banner centred at the top of its container that carries the
 * localized hint text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PrintStation.Support;

namespace PrintStation.UI.Controls
{
    /// <summary>The hint shown on entering full screen that Esc leaves it.</summary>
    public class FullScreenEscMessage : UserControl
    {
        public FullScreenEscMessage()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Top;
            // Hit testing is off so clicks pass to whatever lies beneath the banner.
            IsHitTestVisible = false;
            // Black at alpha 200 of 255, so the view behind shows faintly through.
            Content = new Border
            {
                Background = new SolidColorBrush(Color.FromArgb(200, 0, 0, 0)),
                CornerRadius = new CornerRadius(6),
                Padding = new Thickness(16, 8, 16, 8),
                Margin = new Thickness(16),
                Child = new TextBlock { Text = Localize.GetString("Message_FullScreenEsc"), Foreground = Brushes.White, FontSize = 16 }
            };
        }
    }
}
