using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.XpoDataAccess;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>
    /// The detail levels of a master grid: for the focused master row, each child view shows
    /// the rows of its persistent class whose foreign key equals the master row's field.
    /// </summary>
    public class ChildGridManager
    {
        private readonly GridView _main;
        private readonly GridView[] _views;
        private readonly Type[] _types;
        private readonly string[] _mainFields, _childFields;

        public ChildGridManager(GridView main, int count)
        {
            _main = main;
            _views = new GridView[count];
            _types = new Type[count];
            _mainFields = new string[count];
            _childFields = new string[count];
            main.FocusedRowChanged += (s, e) => Populate();
        }

        public void AddChildView(int index, GridView view, Type type)
        {
            _views[index] = view;
            _types[index] = type;
        }

        public void SetForeignKeyFromMainView(int index, string mainField, string childField)
        {
            _mainFields[index] = mainField;
            _childFields[index] = childField;
        }

        /// <summary>Loads each child view's rows for the focused master row (none without one).</summary>
        public void Populate()
        {
            for (int i = 0; i < _views.Length; i++)
            {
                if (_views[i] == null)
                    continue;
                object key = DxGridUtility.GetRowValue(_main, _main.FocusedRowHandle, _mainFields[i]);
                if (key == null || !XpoDatabaseConnection.Instance.IsConnected)
                {
                    _views[i].DetailDataSource = null;
                    continue;
                }
                XPCollection rows = new XPCollection(XpoDatabaseConnection.Instance.Session, _types[i], CriteriaOperator.Parse("[" + _childFields[i] + "] = ?", key));
                rows.Load();
                _views[i].DetailDataSource = rows;
            }
        }
    }
}
