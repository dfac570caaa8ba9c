using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using Seagull.DataViewer;
using Seagull.XpoDataAccess;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>
    /// Loads a plug-in's main grid: asks the control for its filter, binds a collection of its
    /// data type with that criteria, and tells the control when the rows are in.
    /// </summary>
    public class GridPopulatorEngine
    {
        private readonly BasePluginMainControl _control;
        private XPServerCollectionSource _source;

        public GridPopulatorEngine(BasePluginMainControl control)
        {
            _control = control;
        }

        /// <summary>Builds the filter and (re)binds the grid to the rows it selects.</summary>
        public void Execute()
        {
            if (!XpoDatabaseConnection.Instance.IsConnected)
                return;
            if (_source == null)
                _control.PreQuery();
            _control.UpdateFiltering();
            Load();
        }

        /// <summary>Loads the rows again with the current filter; false when the grid was never bound.</summary>
        public bool Refresh()
        {
            if (_source == null)
                return false;
            Execute();
            return true;
        }

        private void Load()
        {
            XPServerCollectionSource source = new XPServerCollectionSource(XpoDatabaseConnection.Instance.Session, _control.MainDataType,
                CriteriaOperator.Parse(_control.FilterString));
            _control.BindMainGrid(source);
            _source = source;
            _control.PostUpdateFilterInternal();
            _control.UpdateTitleInternal();
            SGridView view = _control.MainView as SGridView;
            if (view != null)
                view.RaiseAsyncCompleted();
            _control.Plugin.UpdatePanelNames();
        }

        public void OnAsyncDataLoadComplete(object sender, EventArgs e)
        {
            _control.OnPostAsyncLoadData();
        }
    }
}
