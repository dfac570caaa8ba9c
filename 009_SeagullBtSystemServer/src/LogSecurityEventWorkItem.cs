/*
 * Queued work item that writes one security event row: which permission was tried in which
 * application, by which user, whether it was allowed, and who answered an override or signature
 * prompt. Execute reads its data from the stateInfo object rather than from this instance. It
 * resolves user names and the allowed or denied text to ids through the users and string resource
 * caches, then saves the entity inside one transaction. DataSize gives an approximate byte size
 * for the queued item.
 */
namespace Seagull.BtSystem.Server {
    using System;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.DataAccess;
    using Seagull.BtSystem.Support;

    [Serializable]
    internal class LogSecurityEventWorkItem : BaseUserWorkItem {
        private int m_action;
        private int m_application;
        private string m_user;
        private bool m_overridePrompt;
        private bool m_signaturePrompt;
        private string m_promptUser;
        private bool m_promptResult;
        private bool m_allowed;
        /// <summary>
        /// Defaults to the moment the item is built, so the logged time is when the request
        /// arrived, not when the row is written.
        /// </summary>
        private DateTime m_dateTime = DateTime.Now;

        private class PromptTypes {
            public const string None = "NONE";
            public const string LoginOverride = "OVRR";
            public const string DigitalSignature = "DSIG";
        }

        public int Action {
            get { return m_action; }
            set { m_action = value;}
        }
        public int Application {
            get { return m_application; }
            set { m_application = value; }
        }
        public string User {
            get { return m_user; }
            set { m_user = value; }
        }
        public bool OverridePrompt {
            get { return m_overridePrompt; }
            set { m_overridePrompt = value; }
        }
        public bool SignaturePrompt {
            get { return m_signaturePrompt; }
            set { m_signaturePrompt = value; }
        }
        public bool PromptResult {
            get { return m_promptResult; }
            set { m_promptResult = value; }
        }
        public string PromptUser {
            get { return m_promptUser; }
            set { m_promptUser = value; }
        }
        public DateTime EventDateTime {
            get { return m_dateTime; }
            set { m_dateTime = value;}
        }
        public bool Allowed {
            get { return m_allowed; }
            set { m_allowed = value;}
        }

        protected override bool Execute(object stateInfo) {
            LogSecurityEventWorkItem ci = stateInfo as LogSecurityEventWorkItem;
            // A missing or wrong-typed argument can never succeed, so retries are cancelled before
            // the error is logged and false is returned.
            if (ci == null) {
                CancelRetryMode();
                LogErrorMessage("NULL command arguments");
                return false;
            }
            using (EntityConnection dataConnection = EntityFactory.CreateConnection(true)) {
                dataConnection.Open();
                dataConnection.BeginTransaction();

                ScSecurityEventsEntity entity = EntityFactory.CreateEntity<ScSecurityEventsEntity>(dataConnection);
                // Both the local time and the UTC time are stored as DateTime ticks.
                entity.EventDateTime = ci.EventDateTime.Ticks;
                entity.EventUTC = ci.EventDateTime.ToUniversalTime().Ticks;
                entity.Application = ci.Application;
                entity.Permission = ci.Action;
                UsersCache userCache = UsersCache.Instance;
                entity.UserID = userCache.FindId(ci.User, dataConnection);
                // Only a prompted event records a second user; when both prompt flags are set, the
                // id goes to LoginOverrideID.
                if (ci.OverridePrompt || ci.SignaturePrompt) {
                    int id = int.MinValue;
                    // Outcomes: a successful prompt stores the looked-up id of the prompting user;
                    // a failed prompt stores int.MinValue + 1; a lookup that returns int.MinValue
                    // stores neither id.
                    if (ci.PromptResult)
                        id = userCache.FindId(ci.PromptUser, dataConnection);
                    else
                       id++; // now means not yet found and was user specified
                    if (id != int.MinValue) {
                        if (ci.OverridePrompt)
                            entity.LoginOverrideID = id;
                        else
                            entity.DigitalSignatureID = id;
                    }
                }
                StringResourceCache resCache = StringResourceCache.Instance;
                // Allowed chooses between the allowed and denied resource strings, and the chosen
                // string's id becomes the event type.
                entity.EventTypeID = resCache.FindId(EResourceCategories.SecurityEvents, ci.Allowed ? BtStrings.IDS_ALLOWED : BtStrings.IDS_DENIED, dataConnection); 
                entity.ServerID = ServerInfo.GetId(true, dataConnection); 
                entity.Save();
                // Commit runs only after Save returns, so an exception earlier in the block leaves
                // the transaction uncommitted.
                dataConnection.CommitTransaction();
            }
            return true;
        }

        public override string MessagePrefix { get { return BtStrings.IDS_CANNOT_LOG_SECURITY_EVENT + ": "; } }

        public override int DataSize {
            // Each string counts two bytes per character, plus 8 bytes for two ints; for example,
            // User "abc" with a null PromptUser gives 6 + 0 + 8 = 14.
            get { return SizeOfString(m_user) + SizeOfString(m_promptUser) + 4 + 4; }
        }

        private int SizeOfString(string s) {
            if (s == null)
                return 0;
            return s.Length << 1;
        }
    }
}
