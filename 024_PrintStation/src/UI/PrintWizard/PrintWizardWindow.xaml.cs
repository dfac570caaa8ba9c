using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PrintStation.Support;

namespace PrintStation.UI.PrintWizard
{
	/// <summary>
	/// Interaction logic for PrintWizardWindow.xaml
	/// </summary>
	public partial class PrintWizardWindow : UserControl
	{
		/// <summary>
		/// Both events are raised only after the overlay has already collapsed itself.
		/// </summary>
		public event EventHandler WizardFinished;
		public event EventHandler WizardCanceled;
		private Grid _owner;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">Control that will own this window.</param>
		public PrintWizardWindow(Grid owner, AppData appData)
		{
			InitializeComponent();

			_owner = owner;
			_printWizardPanel.WizardFinished += PrintWizardPanel_WizardFinished;
			_printWizardPanel.WizardCanceled += PrintWizardPanel_WizardCanceled;

			ScaleTransform st = this.FindName("_scaleTransform") as ScaleTransform;
			if (st != null)
			{
				// PrintDialogScale is a percentage, so 125 gives a uniform scale of 1.25.
				st.ScaleX = (double)appData.PrintDialogScale / 100.0;
				st.ScaleY = (double)appData.PrintDialogScale / 100.0;
			}

			//make added iwndow cover the toolbar and below.

			this.SetValue(Grid.RowProperty, 0);
			// Spans the owner's first three rows so the overlay covers them. This assumes the
			// owner grid has at least those rows.
			this.SetValue(Grid.RowSpanProperty, 3);

		}

		/// <summary>
		/// Adds a wizard item control.
		/// </summary>
		/// <param name="page"></param>
		public void Add(PrintWizardPageItem page)
		{
			_printWizardPanel.Add(page);
		}

		/// <summary>
		/// Displays the window.
		/// </summary>
		public void Show()
		{
			// Show adds the control every time it is called. Close only collapses it and never
			// removes it from the owner, so each instance should be shown once.
			_owner.Children.Add(this);
		}

		/// <summary>
		/// Hides window.
		/// </summary>
		public void Close()
		{
			this.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Notifies that the user wants to cancel the wizard.
		/// </summary>
		private void PrintWizardPanel_WizardCanceled(object sender, EventArgs e)
		{
			Close();
			if (WizardCanceled != null)
			{
				WizardCanceled(this, new EventArgs());
			}
		}

		/// <summary>
		/// Notifies that the user is done with the wizard and happy with the results.
		/// </summary>
		private void PrintWizardPanel_WizardFinished(object sender, EventArgs e)
		{
			Close();
			if (WizardFinished != null)
			{
				WizardFinished(this, new EventArgs());
			}
		}
	}
}
