/*
 * Moves a window that reaches past an edge of the virtual desktop back inside it, and sets its
 * startup location to Manual so the new position is kept.
 */
using System.Windows;

namespace PrintStation.Support
{
	public class WindowUtility
	{
		public static void KeepWindowOnScreen(Window window)
		{
			if (window.Top <= SystemParameters.VirtualScreenTop)
			{
				window.Top = SystemParameters.VirtualScreenTop;
				window.WindowStartupLocation = WindowStartupLocation.Manual;
			}
			else if (window.Top + window.ActualHeight >= SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
			{
				// Bottom and right overflow also subtract MinimizedWindowHeight as a margin; for
				// example, a screen top of 0, a height of 1080, a minimized height of 30 and a
				// 400-tall window give a Top of 650.
				window.Top = SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight -
				             SystemParameters.MinimizedWindowHeight - window.ActualHeight;
				window.WindowStartupLocation = WindowStartupLocation.Manual;
			}

			if (window.Left <= SystemParameters.VirtualScreenLeft)
			{
				window.Left = SystemParameters.VirtualScreenLeft;
				window.WindowStartupLocation = WindowStartupLocation.Manual;
			}
			else if (window.Left + window.ActualWidth >= SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
			{
				window.Left = SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth - SystemParameters.MinimizedWindowHeight -
				              window.ActualWidth;
				window.WindowStartupLocation = WindowStartupLocation.Manual;
			}
		}
	}
}
