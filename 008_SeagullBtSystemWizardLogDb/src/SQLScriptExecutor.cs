/*
 * Runs a SQL script file batch by batch. Each line goes to a parser that fills one reusable block,
 * and each finished, enabled block runs as a command while a shared progress reporter advances.
 * CountScriptBlocks should run first, because RunScript sets the progress maximum from the counter
 * it fills. The connection and command live in fields, so several RunScript calls can share one
 * connection: the first with bStartTransaction and the last with bFinishTransaction.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using Seagull.BtSystem.Wizard.LogDb.Common;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Executes a complete SQL script.
    /// </summary>
    internal class SQLScriptExecutor
    {
        #region Public Properties
        /// <summary>
        /// Read only when a new connection has to be prepared; changing it while a connection is
        /// held has no effect until that connection is cleaned up.
        /// </summary>
        public string ConnectionString
        {
            get { return m_sConnection; }
            set { m_sConnection = value; }
        }

        /// <summary>
        /// Handed by reference to the block at the start of every RunScript call.
        /// </summary>
        public Dictionary<string, string> Replacements
        {
            get { return m_replacements; }
            set { m_replacements = value; }
        }

        /// <summary>
        /// Only stops the physical-file message from being logged and counted; that block still
        /// executes if it is enabled.
        /// </summary>
        public bool SchemaOnly
        {
            get { return m_bSchemaOnly; }
            set { m_bSchemaOnly = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Executes the current SQL script.
        /// </summary>
        /// <param name="sScriptFile">Path to the SQL script.</param>
        /// <returns><c>true</c> if executed successfully, <c>false</c> otherwise.</returns>
        public bool RunScript(string sScriptFile, bool bIsCreationScript, bool bStartTransaction, bool bFinishTransaction)
        {
            ProgressReporter bar = ProgressReporter.Instance;
            Logger logger = Logger.Instance;
            bool result = true;
            bool bSchemaCreated = false;

            try
            {
                // A creation script always opens its first connection without a transaction; the
                // requested transaction mode is applied only when the connection is reopened after
                // the database is selected.
                if (!PerScriptInitialization(bIsCreationScript ? false : bStartTransaction))
                    return false;

                using (FileStream fs = File.OpenRead(sScriptFile))
                using (StreamReader reader = new StreamReader(fs))
                {
                    string sLine;
                    while ((sLine = reader.ReadLine()) != null)
                    {
                        // 1. Parse the line(do not worry about the begining and trailing spaces).
                        m_parser.ParseLine(sLine, m_block);

                        // 1.a. Issue a reset right after the 'USE DATABASE' statement - when this is 
                        // a database creation script
                        if (bIsCreationScript && !bSchemaCreated && m_block.HasSelectDatabase)
                        {
                            // bSchemaCreated makes this reconnect happen once per call. Cleanup
                            // clears both fields, so PrepareConnection opens a fresh connection
                            // instead of returning early.
                            bSchemaCreated = true;
                            logger.Verbose(LogStrings.IDS_DATABASE_SCHEMA_CREATED);
                            CleanupConnection(false);
                            if (!PrepareConnection(bStartTransaction))
                                return false;
                        }

                        // 2. If a block was completed, execute it.
                        if (m_block.Complete)
                        {
                            // Disabled blocks still arrive here so their message is reported, but
                            // they add zero progress.
                            int increaseValue = m_block.Enabled ? 1 : 0;

                            // Report progress
                            if (!string.IsNullOrEmpty(m_block.MessageID))
                            {
                                // For example, with SchemaOnly set, a block tagged with the
                                // physical-file message is neither logged nor counted, while every
                                // other tagged block is.
                                if (m_block.MessageID == "IDS_CREATESQL_PHYSICAL_FILE")
                                {
                                    if (!m_bSchemaOnly)
                                    {
                                        logger.Info(m_block.GetMessage());
                                        bar.IncreaseProgressBy(increaseValue, m_block.GetMessage());
                                    }
                                }
                                else
                                {
                                    logger.Info(m_block.GetMessage());
                                    bar.IncreaseProgressBy(increaseValue, m_block.GetMessage());
                                }
                            }
                            else
                            {
                                bar.IncreaseProgressBy(increaseValue, null);
                            }


                            if (!m_block.Enabled)
                            {
                                // Resetting before continue keeps the skipped text from joining
                                // the next block.
                                m_block.Reset();
                                continue;
                            }

                            // 3. Execute the command if it's complete.            
                            m_command.CommandText = m_block.ToString();

                            result = SqlServerHelper.ExecuteDBCommand(m_command, m_block.StartLine, m_block.EndLine);
                            // The block is reset whatever the result, so a failure leaves no stale
                            // text behind.
                            m_block.Reset();
                            
                            if (!result)
                            {
                                // The marker is written only when a creation script fails before
                                // the database was selected. The finally block then cleans up with
                                // a false commit flag because result is false.
                                if (bIsCreationScript && !bSchemaCreated)
                                {
                                    logger.Verbose(new string('=', 80));
                                    logger.Verbose(LogStrings.IDS_DATABASE_SCHEMA_NOT_CREATED);
                                }
                                return result;
                            }
                        }
                    }

                    // Close the reader and the stream.
                    reader.Close();
                    fs.Close();

                    // 4. If there was an incomplete block left, execute it.
                    m_command.CommandText = m_block.ToString();
                    // Text the parser never marked complete is sent as a last command, so a script
                    // without a closing terminator still runs fully.
                    if (!string.IsNullOrEmpty(m_command.CommandText))
                    {
                        result = SqlServerHelper.ExecuteDBCommand(m_command, m_block.StartLine, m_block.EndLine);
                    }

                    // 5. Add one more progress point for completeness reasons.
                    // Report progress
                    if (!string.IsNullOrEmpty(m_block.MessageID))
                    {
                        logger.Info(m_block.GetMessage());
                        // One more point is added no matter what happened above, matching the
                        // headroom left in the maximum.
                        bar.IncreaseProgressBy(1, m_block.GetMessage());
                    }
                    else
                    {
                        bar.IncreaseProgressBy(1, null);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors from opening, reading or parsing the file end up here. They become a
                // logged error, one progress point and a false result instead of escaping.
                string error = string.Format(
                    BtStrings.IDS_ERROR_MESSAGE,
                    ex.Message
                );

                logger.Error(error);
                bar.IncreaseProgressBy(1, error);
                result = false;
            }
            finally
            {
                // On success without bFinishTransaction the connection stays open and
                // PrepareConnection reuses it next time. For example, scripts A, B and C run with
                // finish flags false, false, true share one connection, and only C cleans it up
                // with commit true.
                if (bFinishTransaction || !result)
                    CleanupConnection(result);
            }

            return result;
        }

        /// <summary>
        /// Adds to m_scriptBlocks without clearing it first, so counting two files sums them.
        /// Exceptions are swallowed and leave whatever count was reached.
        /// </summary>
        public void CountScriptBlocks(string sScriptFile)
        {
            try
            {
                m_block.Reset();

                using (FileStream fs = File.OpenRead(sScriptFile))
                using (StreamReader reader = new StreamReader(fs))
                {
                    string sLine;
                    while ((sLine = reader.ReadLine()) != null)
                    {
                        m_parser.ParseLine(sLine, m_block);
                        // Only enabled, complete blocks count, matching the blocks that add
                        // progress in RunScript.
                        if (m_block.Enabled && m_block.Complete)
                        {
                            ++m_scriptBlocks;
                            m_block.Reset();
                        }
                    }

                    // Close the reader and the stream.
                    reader.Close();
                    fs.Close();

                    // If there was an incomplete block left, count it.
                    string sCommandText = m_block.ToString();
                    // Leftover text at the end of the file counts as one block, just as RunScript
                    // executes it.
                    if (!string.IsNullOrEmpty(sCommandText))
                        ++m_scriptBlocks;
                }
            }
            catch
            {
            }
            finally
            {
                m_block.Reset();
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Reset all the private members
        /// </summary>
        private void Reset()
        {
            m_scriptBlocks = 0;
        }

        private bool PerScriptInitialization(bool bTransactional)
        {
            ProgressReporter bar = ProgressReporter.Instance;

            // Update our progress bar.
            bar.MaximumProgress = (int)(m_scriptBlocks * 1.2);

            // Clear the last block
            m_block.Reset();

            // Pass the replacements.
            m_block.Replacements = m_replacements;

            // Reset the parser
            m_parser.Reset();

            return PrepareConnection(bTransactional);
        }

        private bool PrepareConnection(bool bTransactional)
        {
            // An open connection is reused as it is, and bTransactional is ignored in that case.
            if (m_connection != null && m_command != null)
                return true;

            // The helper returns the connection and fills the command through the out parameter.
            // If either one is null, preparation counts as failed.
            m_connection = SqlServerHelper.PrepareConnection(
                m_sConnection, bTransactional, out m_command
            );

            return m_connection != null && m_command != null;
        }

        private void CleanupConnection(bool bCommit)
        {
            SqlServerHelper.CleanupConnection(m_connection, m_command, bCommit);
            // Clearing both fields forces the next PrepareConnection to open a new connection.
            m_connection = null;
            m_command = null;
        }
        #endregion

        #region Private members

        private string m_sConnection = string.Empty;

        private Dictionary<string, string> m_replacements = new Dictionary<string, string>();

        private SQLScriptParser m_parser = new SQLScriptParser();

        /// <summary>
        /// A single accumulator for all block text. It must be reset between blocks, and RunScript
        /// and CountScriptBlocks share it.
        /// </summary>
        private SQLScriptBlock m_block = new SQLScriptBlock();

        private DbConnection m_connection;
        private DbCommand m_command;
        private int m_scriptBlocks;

        private bool m_bSchemaOnly;

        #endregion
    }
}
