using System;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>Helpers for the grids of the system programs.</summary>
    public static partial class DxGridUtility
    {
        /// <summary>
        /// Applies the owner type's resources of the current UI culture to each column of the
        /// grid's views (caption, width, visible index), by column name, then shows them.
        /// </summary>
        public static void LocalizeGrid(GridControl grid, Type resourceOwner)
        {
            ComponentResourceManager resources = new ComponentResourceManager(resourceOwner);
            foreach (BaseView view in grid.ViewCollection)
            {
                GridView gridView = view as GridView;
                if (gridView == null)
                    continue;
                foreach (GridColumn column in gridView.Columns)
                    if (!string.IsNullOrEmpty(column.Name))
                        resources.ApplyResources(column, column.Name);
                gridView.EndInit();
            }
        }
    }
}
