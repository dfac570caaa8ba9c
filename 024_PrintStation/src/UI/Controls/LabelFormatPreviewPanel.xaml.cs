using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.Controls
{
	/// <summary>
	/// Interaction logic for LabelFormatPreviewPanel.xaml
	/// </summary>
	public partial class LabelFormatPreviewPanel : UserControl
	{

		/// <summary>
		/// Has no code-behind logic; all content comes from the XAML.
		/// </summary>
		public LabelFormatPreviewPanel()
		{
			InitializeComponent();
		}
	}
}
