/*
 * Declares the page navigation and completion calls a print wizard exposes.
 */
namespace PrintStation.UI.PrintWizard
{
	public interface IPrintWizard
	{
		void NextPage();
		void PreviousPage();
		void Finish();
		void Cancel();
	}
}
