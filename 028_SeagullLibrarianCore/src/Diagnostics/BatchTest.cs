using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core.Diagnostics
{
    /// <summary>
    /// A set of checks run over the library; every failed check is kept with its parameters.
    /// </summary>
    internal abstract class BatchTest
    {
        protected VaultConnection _cn;
        private List<KeyValuePair<string, Dictionary<string, object>>> _failures = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public List<KeyValuePair<string, Dictionary<string, object>>> Failures
        {
            get { return _failures; }
        }

        /// <summary>
        /// Runs the checks; true when none failed.
        /// </summary>
        public bool Run(VaultConnection cn)
        {
            _cn = cn;
            _failures.Clear();

            OnRun();

            return _failures.Count == 0;
        }

        protected void RunTest(ITestable test)
        {
            if (!test.Run())
            {
                _failures.Add(new KeyValuePair<string, Dictionary<string, object>>(test.GetType().Name, test.GetParameters()));
            }
        }

        protected abstract void OnRun();
    }
}
