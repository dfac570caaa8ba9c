/*
 * A fixed-size modal dialog that edits how many days old records must be before the maintenance
 * task removes them. SetValue loads a task into the spin box, and GetValue writes the box back
 * into that same task object and returns it.
 */
using System.Drawing;
using System.Windows.Forms;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.UI
{
	/// <summary>Edits the system database's maintenance task: how old records are when they are purged.</summary>
	public class MaintenanceSetupForm : Form
	{
		public enum CallingApps
		{
			DatabaseWizard,
			Administration
		}

		private readonly NumericUpDown m_olderThan = new NumericUpDown();
		private DataServiceMaintenanceTasksTask m_task = new DataServiceMaintenanceTasksTask();

		public MaintenanceSetupForm(CallingApps caller)
		{
			Text = "Database Maintenance";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 110);
			Label label = new Label();
			label.Text = "Delete records older than (days):";
			label.SetBounds(12, 18, 210, 20);
			m_olderThan.SetBounds(230, 16, 110, 20);
			m_olderThan.Minimum = 1;
			m_olderThan.Maximum = 3650;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(184, 70, 75, 26);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(265, 70, 75, 26);
			Controls.AddRange(new Control[] { label, m_olderThan, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public void SetValue(DataServiceMaintenanceTasksTask task)
		{
			m_task = task;
			// NumericUpDown throws when Value falls outside Minimum..Maximum, so the task's number
			// is clamped first. For example, 0 shows as 1 and 5000 shows as 3650.
			m_olderThan.Value = System.Math.Max(m_olderThan.Minimum, System.Math.Min(m_olderThan.Maximum, task.OlderThan));
		}

		public object GetValue()
		{
			// If SetValue was never called, this fills the task created with the field. The cast
			// cannot overflow because the box stays within 1..3650.
			m_task.OlderThan = (int)m_olderThan.Value;
			m_task.OlderThanSpecified = true;
			return m_task;
		}
	}
}
