using System;
using System.ComponentModel;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Logger alternative that logs into a message box.  Can be used anytime.
	/// </summary>
	internal class MsgboxLogger : System.IDisposable
	{
		/// <summary>Constructor for the class.</summary>
		public MsgboxLogger()
		{
			//Get the only instance of the logger.
			m_Logger = Logger.Instance;

			//No filter in this ctor.                        
			m_mphFilterMessage = null;

			//The important function - just do a message box.
			m_mphWriteMessage = m_Logger.GetMessageBoxDelegator();

			//Set this up by default.  Otherwise unusable instance.
			m_Logger.OnWriteEntry += m_mphWriteMessage;
		}

		/// <summary>
		/// Need to provide a function that will filter the strings from this logger
		/// to a message box.
		/// </summary>
		/// <param name="handler">MessageProposeHandler function - allow/remove messages.</param>
		public MsgboxLogger(Logger.MessageProposeHandler handler)
		{
			//Get the only instance of the logger.
			m_Logger = Logger.Instance;

			//Let's pass this guy around  after encapsulating it a bit further.
			m_mphFilterMessage = new Logger.MessageProposeHandler(handler.Invoke);

			//The important function - just do a message box.
			m_mphWriteMessage = m_Logger.GetMessageBoxDelegator();

			//This logger is up and running.
			m_Logger.OnWriteEntry += m_mphWriteMessage;

			//But, it's got a filter.
			m_Logger.OnProposeMessage += m_mphFilterMessage;
		}

		/// <summary>
		///Turn off/on the logger.
		/// </summary>
		[DefaultValue(true)]
		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				//Nothing to do if the state doesn't change.
				if (m_bEnabled == value)
					return;

				//We'll cache it.
				m_bEnabled = value;

				//Oh, if defaulted, set it up in the constructor.
				if (true == m_bEnabled)
				{
					//Just start over down below.
					if (null != m_mphWriteMessage)
					{
						// The setter returns early when the value is unchanged, so the handlers
						// are never subscribed twice.
						m_Logger.OnWriteEntry += m_mphWriteMessage;
						// The filter is attached only when a constructor supplied one.
						if (null != m_mphFilterMessage)
							m_Logger.OnProposeMessage += m_mphFilterMessage;
					}
				}
				else	//Disable.
				{
					if (null != m_mphWriteMessage)
					{
						// Disabling only unsubscribes. The delegates are kept, so enabling again
						// restores the same handlers.
						m_Logger.OnWriteEntry -= m_mphWriteMessage;
						if (null != m_mphFilterMessage)
							m_Logger.OnProposeMessage -= m_mphFilterMessage;
					}
				}
			}
		}

		/// <summary>
		/// Overload release all operation.
		/// </summary>
		public void Dispose()
		{
			// After the first Dispose both delegates are null. Later Dispose, Close or Enabled
			// changes then do nothing.
			if (null != m_mphWriteMessage)
			{
				//Turn off the message boxing.
				m_Logger.OnWriteEntry -= m_mphWriteMessage;
				
				//If it's there.
				if (null != m_mphFilterMessage)
					m_Logger.OnProposeMessage -= m_mphFilterMessage;

				//And release them so they can't be relied on.
				m_mphFilterMessage = null;
				// Nulling both delegates keeps Enabled from subscribing them again after disposal.
				m_mphWriteMessage = null;
			}

		}

		/// <summary>
		/// Close gracefully.
		/// </summary>
		public void Close()
		{
			//For coding standards, pass it on the common close.
			if (null != m_mphWriteMessage)
				Dispose();
		}

		//The message propose handler delegate
		Logger.MessageWriteHandler m_mphWriteMessage;
		Logger.MessageProposeHandler m_mphFilterMessage;
		Logger m_Logger;
		/// <summary>
		/// True from the start because both constructors subscribe at once.
		/// </summary>
		bool m_bEnabled = true;
	}
}
