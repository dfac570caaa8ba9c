/*
 * Wizard pages built on BaseActionPage that move values between the shared WizardConfiguration
 * (m_config) and their controls. Activate fills the controls from m_config. SQLSelectServerPage,
 * SelectDBPage and NewDBNamePage do this only when the page is entered forward and not as a
 * refresh, so going back keeps what the user typed. Deactivate writes the controls back into
 * m_config. FormPage gives its subclasses Place, which lays controls out at fixed coordinates in
 * m_panelContent, while InfoPage fills the panel with a text worked out on each entry.
 * SQLSelectServerPage and UpgradePage also read the WizardEngine singleton, and SetupProgressPage
 * follows ProgressReporter's Changed event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb.Forms
{
	/// <summary>
	/// A page that shows a text, worked out each time the page is entered, and optionally a
	/// button under it.
	/// </summary>
	public class InfoPage : BaseActionPage
	{
		/// <summary>
		/// Docked to Fill, so the text takes the whole content panel.
		/// </summary>
		private readonly Label m_text = new Label();
		/// <summary>
		/// Called on every Activate, so the text reflects the configuration at the moment the page
		/// is entered, not when it was built.
		/// </summary>
		private readonly Func<string> m_getText;

		internal InfoPage(string sTitle, IWizardController parent, WizardConfiguration config, Func<string> getText)
			: base(sTitle, parent, config)
		{
			// The text is not computed here; the label stays empty until the first Activate.
			m_getText = getText;
			m_text.Name = "m_text";
			m_text.Dock = DockStyle.Fill;
			m_panelContent.Controls.Add(m_text);
		}

		/// <summary>
		/// Same page plus a 160-wide button in a 30-high bar docked at the bottom of the content
		/// panel; each click calls onClick.
		/// </summary>
		internal InfoPage(string sTitle, IWizardController parent, WizardConfiguration config, Func<string> getText, string sButton, Action onClick)
			: this(sTitle, parent, config, getText)
		{
			Button button = new Button();
			button.Name = "m_btnAction";
			button.Text = sButton;
			button.Click += delegate { onClick(); };
			Panel bar = new Panel();
			bar.Dock = DockStyle.Bottom;
			bar.Height = 30;
			button.Dock = DockStyle.Left;
			button.Width = 160;
			bar.Controls.Add(button);
			m_panelContent.Controls.Add(bar);
		}

		/// <summary>
		/// Recomputes the text on every entry, whatever the direction or refresh flag, and always
		/// returns true.
		/// </summary>
		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			m_text.Text = m_getText();
			return true;
		}
	}

	/// <summary>Controls placed one under the other at fixed places.</summary>
	public class FormPage : BaseActionPage
	{
		internal FormPage(string sTitle, IWizardController parent, WizardConfiguration config)
			: base(sTitle, parent, config)
		{
		}

		/// <summary>
		/// Offsets every control by 16 to the right and 4 down, gives labels a height of 20 and
		/// keeps the default height of other controls; for example Place(label, ..., 0, 8, 400)
		/// gives bounds (16, 12, 400, 20). A null text leaves the control's own text. Returns the
		/// control so the caller can chain a setting such as Enabled or Height.
		/// </summary>
		protected T Place<T>(T control, string name, string text, int x, int y, int width) where T : Control
		{
			control.Name = name;
			if (text != null)
				control.Text = text;
			control.SetBounds(16 + x, 4 + y, width, control is Label ? 20 : control.Height);
			m_panelContent.Controls.Add(control);
			return control;
		}
	}

	/// <summary>The database server and the login used on it.</summary>
	public class SQLSelectServerPage : FormPage
	{
		private readonly ComboBox m_cbServer = new ComboBox();
		private readonly RadioButton m_rbWindows = new RadioButton();
		private readonly RadioButton m_rbSql = new RadioButton();
		private readonly TextBox m_tbUser = new TextBox();
		private readonly TextBox m_tbPassword = new TextBox();
		private readonly CheckBox m_chkRemember = new CheckBox();

		/// <summary>
		/// When bServer is false the server box is disabled, so the server already in the
		/// configuration is kept.
		/// </summary>
		internal SQLSelectServerPage(string sTitle, IWizardController parent, WizardConfiguration config, bool bServer)
			: base(sTitle, parent, config)
		{
			Place(new Label(), "m_lblServer", "Database &server (server or server\\instance):", 0, 8, 400);
			Place(m_cbServer, "m_cbServer", null, 0, 30, 320).Enabled = bServer;
			// The list is rebuilt each time the drop-down opens, from the instances the engine has
			// found so far.
			m_cbServer.DropDown += delegate { RefreshServers(); };
			Place(new Label(), "m_lblLogin", "Connect using:", 0, 70, 400);
			Place(m_rbWindows, "m_rbWindows", "&Windows authentication", 12, 92, 300);
			Place(m_rbSql, "m_rbSql", "&Database server authentication", 12, 116, 300);
			Place(new Label(), "m_lblUser", "&User name:", 32, 146, 100);
			Place(m_tbUser, "m_tbUser", null, 140, 144, 200);
			Place(new Label(), "m_lblPassword", "&Password:", 32, 176, 100);
			Place(m_tbPassword, "m_tbPassword", null, 140, 174, 200).UseSystemPasswordChar = true;
			Place(m_chkRemember, "m_chkRemember", "&Remember the password", 140, 204, 240);
			// User name, password and the remember box are usable only while database server
			// authentication is chosen.
			m_rbSql.CheckedChanged += delegate { m_tbUser.Enabled = m_tbPassword.Enabled = m_chkRemember.Enabled = m_rbSql.Checked; };
		}

		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (direction != ENavigation.Forward || bRefresh)
				return true;

			// The service's own login is the default for its server.
			if (string.IsNullOrEmpty(m_config.UserName) && m_config.ExistingDataSourceName == m_config.BssDataSourceName
				&& m_config.BssAuthentication == ESqlAuthenticationType.SqlServer)
			{
				// Copies the service's own credentials into the configuration only when no user
				// name is set yet, the chosen server is the service's data source and the service
				// uses SQL authentication.
				m_config.SqlAuthenticationType = ESqlAuthenticationType.SqlServer;
				m_config.UserName = m_config.BssUsername;
				m_config.Password = m_config.BssPassword;
				m_config.RememberPassword = m_config.BssRememberPassword;
			}
			m_cbServer.Text = m_config.ExistingDataSourceName;
			// Both radio buttons are set explicitly, so exactly one is checked even on the first
			// entry.
			m_rbSql.Checked = m_config.SqlAuthenticationType == ESqlAuthenticationType.SqlServer;
			m_rbWindows.Checked = !m_rbSql.Checked;
			m_tbUser.Text = m_config.UserName;
			m_tbPassword.Text = m_config.Password;
			m_chkRemember.Checked = m_config.RememberPassword;
			// Sets the enabled state directly, because CheckedChanged does not fire when the
			// checked value stays the same.
			m_tbUser.Enabled = m_tbPassword.Enabled = m_chkRemember.Enabled = m_rbSql.Checked;
			// The search for instances starts only once the page has a window handle; a
			// SocketException is swallowed so the page still shows with a typed server name.
			if (IsHandleCreated)
			{
				try
				{
					WizardEngine.Instance.StartSqlInstanceSearch();
				}
				catch (System.Net.Sockets.SocketException)
				{
				}
			}
			return true;
		}

		public override bool Deactivate(ENavigation direction)
		{
			// The server name is compared with the stored one before being stored, so that a
			// change can flag EnumerationNeeded; overwriting it first would hide the change.
			string server = m_cbServer.Text.Trim(WizardConfiguration.DataSourceTrimChars);
			if (server != m_config.ExistingDataSourceName)
				WizardEngine.Instance.EnumerationNeeded = true;
			m_config.ExistingDataSourceName = server;
			m_config.SqlAuthenticationType = m_rbSql.Checked ? ESqlAuthenticationType.SqlServer : ESqlAuthenticationType.Windows;
			m_config.UserName = m_tbUser.Text;
			m_config.Password = m_tbPassword.Text;
			m_config.RememberPassword = m_chkRemember.Checked;
			return true;
		}

		private void RefreshServers()
		{
			// Keeps the typed text, since clearing the items can reset it, and puts it back after
			// the list is refilled.
			string text = m_cbServer.Text;
			m_cbServer.Items.Clear();
			foreach (string name in WizardEngine.Instance.SqlInstances)
				m_cbServer.Items.Add(name);
			m_cbServer.Text = text;
		}
	}

	/// <summary>An existing database of the server, or a new one.</summary>
	public class SelectDBPage : FormPage
	{
		private readonly RadioButton m_rbExisting = new RadioButton();
		private readonly RadioButton m_rbNew = new RadioButton();
		private readonly ComboBox m_cbDatabase = new ComboBox();

		internal SelectDBPage(string sTitle, IWizardController parent, WizardConfiguration config)
			: base(sTitle, parent, config)
		{
			Place(m_rbExisting, "m_rbExisting", "Use an &existing database:", 0, 8, 400);
			Place(m_cbDatabase, "m_cbDatabase", null, 20, 34, 300);
			Place(m_rbNew, "m_rbNew", "Create a &new database", 0, 72, 400);
			m_rbExisting.CheckedChanged += delegate { m_cbDatabase.Enabled = m_rbExisting.Checked; };
		}

		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (direction != ENavigation.Forward || bRefresh)
				return true;

			// Lists the databases of config.Facets; with null facets the list stays empty.
			m_cbDatabase.Items.Clear();
			DatabaseFacets facets = m_config.Facets;
			if (facets != null)
				foreach (DbCharacteristic database in facets.Characteristics)
					m_cbDatabase.Items.Add(database.Name);
			m_cbDatabase.Text = m_config.ExistingDatabaseName;
			// Existing is checked only when the configured name is found among the facets; with
			// null facets or an unknown name, New is checked and the box is disabled.
			m_rbExisting.Checked = facets != null && facets.FindDatabase(m_config.ExistingDatabaseName, false) != null;
			m_rbNew.Checked = !m_rbExisting.Checked;
			m_cbDatabase.Enabled = m_rbExisting.Checked;
			return true;
		}

		public override bool Deactivate(ENavigation direction)
		{
			// The box's text goes to NewDatabaseName or to ExistingDatabaseName, depending on the
			// choice; the other name keeps its old value.
			m_config.CreateNewDatabase = m_rbNew.Checked;
			if (m_rbNew.Checked)
				m_config.NewDatabaseName = m_cbDatabase.Text.Trim();
			else
				m_config.ExistingDatabaseName = m_cbDatabase.Text.Trim();
			return true;
		}
	}

	/// <summary>The name of the new database.</summary>
	public class NewDBNamePage : FormPage
	{
		private readonly TextBox m_tbName = new TextBox();

		internal NewDBNamePage(string sTitle, IWizardController parent, WizardConfiguration config)
			: base(sTitle, parent, config)
		{
			Place(new Label(), "m_lblName", "&Name of the new database:", 0, 8, 400);
			Place(m_tbName, "m_tbName", null, 0, 30, 300);
		}

		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (direction == ENavigation.Forward && !bRefresh)
				m_tbName.Text = m_config.NewDatabaseName;
			return true;
		}

		public override bool Deactivate(ENavigation direction)
		{
			m_config.NewDatabaseName = m_tbName.Text.Trim();
			return true;
		}
	}

	/// <summary>Upgrade of an older database, with or without a backup first.</summary>
	public class UpgradePage : FormPage
	{
		private readonly Label m_lblUpgrade = new Label();
		private readonly CheckBox m_chkBackup = new CheckBox();

		internal UpgradePage(string sTitle, IWizardController parent, WizardConfiguration config)
			: base(sTitle, parent, config)
		{
			// Height is raised to 40 after Place, which gives labels 20, so the text can take two
			// lines.
			Place(m_lblUpgrade, "m_lblUpgrade", null, 0, 8, 500).Height = 40;
			Place(m_chkBackup, "m_chkBackup", "&Back up the database before upgrading it", 0, 60, 400);
		}

		/// <summary>
		/// Runs on every entry, including going back: it fills the database name, the current
		/// schema version and the expected schema version into the text, and resets the checkbox
		/// from config.DoBackup.
		/// </summary>
		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			WizardEngine engine = WizardEngine.Instance;
			m_lblUpgrade.Text = string.Format(global::BtSystem.Wizard.LogDb.Properties.Resources.IDS_WIZARD_UPGRADE_TEXT,
				m_config.ExistingDatabaseName, engine.CurrentSchemaVersion, engine.ExpectedSchemaVersion);
			m_chkBackup.Checked = m_config.DoBackup;
			return true;
		}

		public override bool Deactivate(ENavigation direction)
		{
			m_config.DoBackup = m_chkBackup.Checked;
			return true;
		}
	}

	/// <summary>Progress of the setup and its messages.</summary>
	public class SetupProgressPage : FormPage
	{
		private readonly ProgressBar m_progress = new ProgressBar();
		private readonly ListBox m_lbMessages = new ListBox();

		internal SetupProgressPage(string sTitle, IWizardController parent, WizardConfiguration config)
			: base(sTitle, parent, config)
		{
			Place(m_progress, "m_progress", null, 0, 8, 520);
			Place(m_lbMessages, "m_lbMessages", null, 0, 44, 520).Height = 220;
			m_lbMessages.HorizontalScrollbar = true;
			// Subscribes to the singleton reporter; the Disposed handler unsubscribes so the
			// reporter stops calling into a disposed page.
			ProgressReporter.Instance.Changed += OnProgress;
			Disposed += delegate { ProgressReporter.Instance.Changed -= OnProgress; };
		}

		private void OnProgress(int value, int maximum, string message)
		{
			// Maximum is set before Value so that Value is within range; a value of 120 with a
			// maximum of 100 shows as 100.
			m_progress.Maximum = maximum;
			m_progress.Value = Math.Min(value, maximum);
			// A null or empty message only moves the bar; otherwise the message is appended and
			// the list scrolls to it.
			if (!string.IsNullOrEmpty(message))
			{
				m_lbMessages.Items.Add(message);
				m_lbMessages.TopIndex = m_lbMessages.Items.Count - 1;
			}
			// Repaints at once, while the setup keeps the thread busy, but only once the window
			// handle exists.
			if (IsHandleCreated)
				Update();
		}
	}
}
