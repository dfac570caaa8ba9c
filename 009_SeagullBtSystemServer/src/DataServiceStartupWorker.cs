/*
 * Startup worker for a TemplateThread: Execute runs DataServiceSingleton.DoStartup once, and every
 * other hook reports success or no reset.
 */
using System;
using Seagull.Framework.Threading;
using Seagull.BtSystem.Diagnostics;

namespace Seagull.BtSystem.Server
{
    class DataServiceStartupWorker : IThreadWorker
    {
        #region IThreadWorker Members

        public bool NeedsReset
        {
            get { return false; }
        }

        public bool Initialize(TemplateThread context)
        {
            return true;
        }

        /// <summary>
        /// Returning false after DoStartup ends the worker loop, so startup runs a single time.
        /// </summary>
        public bool Execute(TemplateThread context)
        {
            DataServiceSingleton.DoStartup();
            return false;
        }

        public bool Reset(TemplateThread context)
        {
            return false;
        }

        public bool Shutdown(TemplateThread context)
        {
            return true;
        }

        public void OnException(Exception ex)
        {
        }

        #endregion
    }
}
