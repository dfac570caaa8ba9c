/*
 * Shows the objects of one print job's labels in the reprint console. In search mode, it narrows
 * them with criteria that the query event handlers build for that job.
 */
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.BarTender.Reprint
{
    /// <summary>The details pane of the reprint console: the objects of the selected job's labels.</summary>
    class ReprintDetails : LabelGrid
    {
        public ReprintDetails(ReprintPlugin plugin) : base(ReprintPlugin.RegistryPath + @"\Details") { }

        internal event DelegateLabelObject LabelObjectRowChanged;
        internal event DelegateLabelDetails LabelRowChanged;
        internal event DelegateCriteriaFromLong QueryLabelCriteria;
        internal event DelegateCriteriaFromLong QueryObjectCriteria;

        public void Populate(int printJobID)
        {
            string criteria = string.Empty;
            // In search mode an object criteria handler takes precedence over a label one. Outside
            // search mode, or when neither handler is attached, the job loads with an empty
            // criteria.
            if (SearchMode && QueryObjectCriteria != null)
                criteria = QueryObjectCriteria(printJobID);
            else if (SearchMode && QueryLabelCriteria != null)
                criteria = QueryLabelCriteria(printJobID);
            Load(printJobID, criteria);
        }

        protected override void OnObjectChanged(LabelObject labelObject)
        {
            // Null rows are dropped, so LabelObjectRowChanged handlers receive only non-null
            // objects.
            if (labelObject == null)
                return;
            if (LabelObjectRowChanged != null)
                LabelObjectRowChanged(labelObject);
        }
    }
}
