using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.DataAccess
{
    public delegate void DelegateLabelSearch(DbSearchLabels searcher);

    public enum DbSearchError
    {
        None,
        EmptyCriteria,
        NoMatch,
        InvalidFilter,
        FileWithoutPrintJob,
        SearchResultsUnavailable2,
        AccessViolation2
    }

    /// <summary>
    /// Searches the printed labels for an object value: the jobs, labels and objects whose
    /// values hold the text become the criteria the panes add to their own.
    /// </summary>
    public class DbSearchLabels
    {
        private List<LabelObject> _found = new List<LabelObject>();

        public event DelegateLabelSearch ApplySearch;
        public event DelegateLabelSearch FailedSearch;

        public string Criteria { get; private set; }
        public DbSearchError LastError { get; private set; }
        public bool Active { get { return !string.IsNullOrEmpty(Criteria) && _found.Count > 0; } }

        /// <summary>Searches for the text; true (and ApplySearch) when a printed object holds it.</summary>
        public bool StartSearch(string criteria)
        {
            LastError = Find(criteria);
            if (LastError != DbSearchError.None)
            {
                if (FailedSearch != null)
                    FailedSearch(this);
                return false;
            }
            Criteria = criteria;
            if (ApplySearch != null)
                ApplySearch(this);
            return true;
        }

        private DbSearchError Find(string criteria)
        {
            if (string.IsNullOrEmpty(criteria) || criteria.Trim().Length == 0)
                return DbSearchError.EmptyCriteria;
            if (!XpoDatabaseConnection.Instance.IsConnected)
                return DbSearchError.AccessViolation2;
            List<LabelObject> found;
            try
            {
                found = XpoDatabaseConnection.Instance.Session.Load(typeof(LabelObject),
                    CriteriaOperator.Parse("[Value] Like ?", "%" + criteria.Replace("%", "\\%").Replace("_", "\\_") + "%"), null, 0).Cast<LabelObject>().ToList();
            }
            catch (Exception)
            {
                return DbSearchError.SearchResultsUnavailable2;
            }
            if (found.Count == 0)
                return DbSearchError.NoMatch;
            _found = found;
            return DbSearchError.None;
        }

        public void RefreshSearch()
        {
            if (!string.IsNullOrEmpty(Criteria) && Find(Criteria) != DbSearchError.None)
                _found.Clear();
        }

        public void ClearSearch()
        {
            Criteria = null;
            _found.Clear();
        }

        private static string In(string field, IEnumerable<int> ids)
        {
            return "[" + field + "] In (" + string.Join(",", ids.Distinct().Select(i => i.ToString())) + ")";
        }

        /// <summary>The jobs with a matching label, or "" without a search.</summary>
        public string GetPrintJobCriteria()
        {
            return Active ? In("PrintJobID", _found.Select(o => o.PrintJobID)) : string.Empty;
        }

        /// <summary>The job's matching objects, or "" without a search.</summary>
        public string GetLabelObjectCriteria(long printJobID)
        {
            return Active ? In("ObjectID", _found.Where(o => o.PrintJobID == printJobID).Select(o => o.ObjectID).DefaultIfEmpty(-1)) : string.Empty;
        }

        /// <summary>The job's labels that hold a match, or "" without a search.</summary>
        public string GetLabelCriteria(long printJobID)
        {
            return Active ? In("PrintedLabelID", _found.Where(o => o.PrintJobID == printJobID).Select(o => o.PrintedLabelID).DefaultIfEmpty(-1)) : string.Empty;
        }
    }
}
