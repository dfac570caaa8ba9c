using System;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace PrintStation.Tasks
{
	/// <summary>Bartender task that opens a document file.</summary>
	public class BtTask_OpenDocument : Task
	{
		/// <summary>The file to open.</summary>
		private string _fileName = string.Empty;

		/// <summary>Initializes the task class.</summary>
		/// <param name="fileName">The file to open.</param>
		public BtTask_OpenDocument(string fileName) : base()
		{
			if ((fileName == null) || (fileName.Length == 0))
				throw new ArgumentNullException("fileName", "File name can not be empty or null");

			_fileName = fileName;
			// By default an already open document is reused. Setting RefreshDocument before
			// running closes it first, discarding unsaved changes, and then reopens it.
			RefreshDocument = false;
		}

		/// <summary>Gets or sets whether to refresh the document.</summary>
		public bool RefreshDocument { get; set; }

		/// <summary>Called after the task is started.</summary>
		/// <returns>Whether the task was executed successfully.</returns>
		protected override bool OnRun()
		{
			try
			{
				// Close BarTender document if already opened.
				if (RefreshDocument == true)
					Engine.Documents.Close(_fileName, SaveOptions.DoNotSaveChanges);

				// Open specified file.
				Engine.Documents.Open(_fileName);
			}
			catch (Exception)
			{
				throw;
			}

			// The base result is reached only after the open succeeds; any engine exception
			// propagates to the caller.
			return base.OnRun();
		}
	}
}
