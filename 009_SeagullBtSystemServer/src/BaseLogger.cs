using System;
using System.Data;
using System.Data.Common;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Writes one print job of a print response to the database: the response, the print command
	/// (submission) and its summary, through a connection opened for each pass. Each store step
	/// runs through SafeOperation, which keeps the exception and rolls back the open transaction.
	/// </summary>
	[Serializable]
	internal abstract class BaseLogger
	{
		protected delegate bool Operation(object clientData);

		protected XmlResponse m_xmlResponse;
		protected ResponseCommandPrint m_xmlSubmission;
		protected ResponseCommandPrintPrintDataSummary m_xmlSummary;
		protected int m_printJobID = int.MinValue;
		protected bool m_bRetry;
		[NonSerialized]
		protected EntityConnection m_connection;
		[NonSerialized]
		protected BaseDataEntity m_mainEntity;
		[NonSerialized]
		protected Exception m_opException;

		public int PrintJobID
		{
			get { return m_printJobID; }
		}

		public Exception OpException
		{
			get { return m_opException; }
		}

		internal EntityConnection Connection
		{
			get { return m_connection; }
		}

		internal ResponseCommandPrintPrintDataSummary Summary
		{
			get { return m_xmlSummary; }
		}

		/// <summary>
		/// The print command to log, from the given response.
		/// </summary>
		public void SetResponse(XmlResponse response, ResponseCommandPrint submission)
		{
			m_xmlResponse = response;
			m_xmlSubmission = submission;
			m_xmlSummary = submission != null && submission.PrintData != null ? submission.PrintData.Summary : null;
		}

		public abstract bool CreateEntities();
		protected abstract bool LookupOperation(object clientData);
		protected abstract bool StoreOperation(object clientData);
		protected abstract bool PopulateEntitiesForLookup();
		protected abstract bool PopulateEntitiesForStore();

		public virtual int DataSize()
		{
			return sizeof(int) + sizeof(int);
		}

		public virtual void Reset()
		{
			m_printJobID = int.MinValue;
			m_opException = null;
			m_bRetry = false;
		}

		/// <summary>
		/// Stores the job; bRetry tells a repeated attempt, which checks for rows already written.
		/// </summary>
		public bool Store(bool bRetry)
		{
			m_bRetry = bRetry;
			if (!CreateEntities())
				return false;
			return SafeOperation(StoreOperation, null);
		}

		/// <summary>
		/// True when the job is already in the database (its id is then in m_printJobID).
		/// </summary>
		protected bool Lookup(bool bTraceErrors)
		{
			return PopulateEntitiesForLookup() && SafeOperation(LookupOperation, null);
		}

		protected bool SafeOperation(Operation operation, object clientData)
		{
			try
			{
				m_opException = null;
				return operation(clientData);
			}
			catch (Exception ex)
			{
				m_opException = ex;
				try
				{
					if (m_connection != null)
						m_connection.RollbackTransaction();
				}
				catch (Exception)
				{
				}
				return false;
			}
		}

		/// <summary>
		/// The last step failed because the database could not be reached.
		/// </summary>
		protected bool IsDbConnectionBroken()
		{
			return m_opException != null && (m_connection == null || m_connection.State != ConnectionState.Open);
		}

		/// <summary>
		/// The last step failed on a duplicate key.
		/// </summary>
		protected bool IsDuplicateInsertAttempt()
		{
			DbException ex = m_opException as DbException;
			return ex != null && ex.Message.IndexOf("Duplicate", StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
