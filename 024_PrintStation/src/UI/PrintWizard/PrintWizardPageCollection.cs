using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
	#region Class PrintWizardPageCollection
	/// <summary>
	/// Defines the collection of pages belonging to the PrintWizardWindow.
	/// </summary>
    public class PrintWizardPageCollection : System.Collections.Generic.List<PrintWizardPageItem>
	{
	}
	#endregion
}
