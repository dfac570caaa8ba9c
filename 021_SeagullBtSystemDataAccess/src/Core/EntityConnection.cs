/*
 * Wraps one DbConnection and a single DbCommand that every statement reuses, so PrepareCommand
 * replaces the text and parameters of the previous statement. The connection opens on first use,
 * in PrepareCommand or BeginTransaction. The command is attached to the current transaction each
 * time it is prepared. Commit or rollback disposes the transaction and detaches it from the
 * command. Dispose rolls back any uncommitted transaction before it releases the command and the
 * connection.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A provider connection with one command and at most one open transaction; opened on first use.
	/// </summary>
	public class EntityConnection : IDisposable
	{
		private DbConnection m_connection;
		private DbCommand m_command;
		private DbTransaction m_transaction;
		private bool m_bReusable;

		public EntityConnection(DbConnection connection, bool bReusable)
		{
			m_connection = connection;
			m_bReusable = bReusable;
			m_command = connection.CreateCommand();
		}

		public bool TestSchemaVersion { get; set; }

		public bool Reusable
		{
			get { return m_bReusable; }
		}

		public DbConnection DbConnection
		{
			get { return m_connection; }
		}

		/// <summary>
		/// The command the entities run their statements through.
		/// </summary>
		public DbCommand Command
		{
			get { return m_command; }
		}

		public DbTransaction Transaction
		{
			get { return m_transaction; }
		}

		public ConnectionState State
		{
			// Reports Closed once Dispose has released the connection.
			get { return m_connection == null ? ConnectionState.Closed : m_connection.State; }
		}

		public void Open()
		{
			if (m_connection.State != ConnectionState.Open)
				m_connection.Open();
		}

		public void BeginTransaction()
		{
			Open();
			// A second BeginTransaction reuses the open transaction instead of nesting, so one
			// Commit ends both calls.
			if (m_transaction == null)
				m_transaction = m_connection.BeginTransaction(IsolationLevel.ReadCommitted);
			m_command.Transaction = m_transaction;
		}

		public void CommitTransaction()
		{
			if (m_transaction != null)
			{
				m_transaction.Commit();
				EndTransaction();
			}
		}

		public void RollbackTransaction()
		{
			if (m_transaction != null)
			{
				// The finally block clears the transaction even when Rollback throws, so later
				// calls never see a finished transaction.
				try
				{
					m_transaction.Rollback();
				}
				finally
				{
					EndTransaction();
				}
			}
		}

		private void EndTransaction()
		{
			m_transaction.Dispose();
			m_transaction = null;
			m_command.Transaction = null;
		}

		/// <summary>
		/// Prepares the shared command for a statement: opens the connection and clears old parameters.
		/// </summary>
		public DbCommand PrepareCommand(string sql, CommandType type)
		{
			Open();
			m_command.Parameters.Clear();
			m_command.CommandType = type;
			m_command.CommandText = sql;
			// This is set again on every call because the command is shared; it is null outside a
			// transaction.
			m_command.Transaction = m_transaction;
			return m_command;
		}

		public void Dispose()
		{
			if (m_transaction != null)
				RollbackTransaction();
			if (m_command != null)
			{
				m_command.Dispose();
				m_command = null;
			}
			if (m_connection != null)
			{
				m_connection.Dispose();
				m_connection = null;
			}
		}
	}
}
