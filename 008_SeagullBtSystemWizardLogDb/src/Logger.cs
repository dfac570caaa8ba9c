using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// The wizard's log: each entry is offered to the propose handlers (any of them can drop it),
	/// then handed to every write handler (log file, message box, console).
	/// </summary>
	internal class Logger
	{
		public delegate void MessageWriteHandler(TraceLevel level, string message);
		public delegate bool MessageProposeHandler(TraceLevel level, string message);

		public event MessageWriteHandler OnWriteEntry;
		public event MessageProposeHandler OnProposeMessage;

		private static readonly Logger m_instance = new Logger();

		public static Logger Instance
		{
			get { return m_instance; }
		}

		public void Verbose(string message)
		{
			Write(TraceLevel.Verbose, message);
		}

		public void Info(string message)
		{
			Write(TraceLevel.Info, message);
		}

		public void Info(SeagullMessage.MsgNum msgNum, params string[] parameters)
		{
			Write(TraceLevel.Info, SeagullMessage.GetDescription(msgNum, parameters));
		}

		/// <summary>The text, used as a format when arguments follow.</summary>
		public void Error(string message, params string[] parameters)
		{
			Write(TraceLevel.Error, parameters == null || parameters.Length == 0 ? message : string.Format(message, parameters));
		}

		public void Error(SeagullMessage.MsgNum msgNum, params string[] parameters)
		{
			Write(TraceLevel.Error, SeagullMessage.GetDescription(msgNum, parameters));
		}

		private void Write(TraceLevel level, string message)
		{
			if (OnProposeMessage != null)
			{
				foreach (MessageProposeHandler handler in OnProposeMessage.GetInvocationList())
				{
					if (!handler(level, message))
						return;
				}
			}

			if (OnWriteEntry != null)
				OnWriteEntry(level, message);
		}

		/// <summary>Appends each entry, with its time and level, to the file.</summary>
		public MessageWriteHandler GetLogFileDelegator(string fileName)
		{
			return delegate(TraceLevel level, string message)
			{
				lock (this)
					File.AppendAllText(fileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1,-7} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
			};
		}

		/// <summary>Shows errors, warnings and information (not the verbose entries) in a message box.</summary>
		public MessageWriteHandler GetMessageBoxDelegator()
		{
			return delegate(TraceLevel level, string message)
			{
				if (level <= TraceLevel.Info)
					MessageBox.Show(Form.ActiveForm, message, Application.ProductName, MessageBoxButtons.OK,
						level == TraceLevel.Error ? MessageBoxIcon.Error : level == TraceLevel.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
			};
		}
	}
}
