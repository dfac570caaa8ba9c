using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
	/// <summary>
	/// Interaction logic for PrintingPanel.xaml
	/// </summary>
	public partial class PrintingPanel : UserControl
	{
		public PrintingPanel()
		{
			InitializeComponent();

			// The controls start out visible.
			_stackPanelControls.Opacity = 1;
		}


		public string StatusMessage
		{
			set
			{
				_statusMessage.Content = value;
			}
		}

		/// <summary>
		/// Call this to enable controls in this panel.
		/// </summary>
		public void Start()
		{
			_stackPanelControls.Opacity = 1;
		}

		/// <summary>
		/// Call this to disable controls in this panel.
		/// </summary>
		public void Stop()
		{
			// Opacity 0 only hides the controls. They still take up layout space and still receive
			// input.
			_stackPanelControls.Opacity = 0;
		}
	}
}
