/*
 * Remotable entry point for logging security events. Each call packs its arguments into a
 * LogSecurityEventWorkItem and hands it to the JobThreadManager, so the caller returns without
 * waiting for the database write. Errors raised while building or queuing the item are traced and
 * never rethrown to the caller.
 */
namespace Seagull.BtSystem.Server {
    using System;
    using Seagull.BtSystem.DataAccess;
    using Seagull.BtSystem.Diagnostics;
    using Seagull.BtSystem.Support;

    /// <summary>
    /// handles security and server event logging
    ///   intended to be a miniservice
    ///   can be reached by remote client
    /// </summary>
    public class SecurityLog : MarshalByRefObject, ISecurityLog {
        /// <summary>
        /// Supplied by the constructor and used for every queued event.
        /// </summary>
        private JobThreadManager m_jobThreadManager;
        /// <summary>
        /// constructor called by JobThreadManager
        /// </summary>
        /// <param name="jobThreadManager"></param>
        public SecurityLog(JobThreadManager jobThreadManager) {
            m_jobThreadManager = jobThreadManager;
        }
        public void LogSecurityEvent(int action, int application, string user, bool overridePrompt, bool signaturePrompt, string promptUser, bool promptResult, bool allowed, object data) {
            using (EntityFactory.CreateConnection(false)) {
                try {
                    // The item's event time defaults to its creation, so it records when this call
                    // was made rather than when the row is stored.
                    LogSecurityEventWorkItem command = new LogSecurityEventWorkItem();
                    command.Action = action;
                    command.Application = application;
                    command.User = user;
                    command.OverridePrompt = overridePrompt;
                    command.SignaturePrompt = signaturePrompt;
                    command.PromptUser = promptUser;
                    command.PromptResult = promptResult;
                    command.Allowed = allowed;
                    // pass response to non blocking storage threads
                    m_jobThreadManager.QueueUserWorkItem(command);
                }
                catch (Exception ex) {
                    // The error is traced without writing to the database and is not rethrown, so
                    // a remote caller sees a normal return.
                    DataServiceTrace.TraceErrorNoDb(MsgNum.MsgSqlError, Seagull.BtSystem.BtStringResources.BtStrings.IDS_CANNOT_LOG_SECURITY_EVENT, ex);
                }
            }
        }
    }
}
