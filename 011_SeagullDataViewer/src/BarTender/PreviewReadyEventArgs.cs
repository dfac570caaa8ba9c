/*
 * Declares internal delegate signatures for preview-ready notices, integer keys, label objects and
 * XPO collection loads, plus a public one for DevExpress grid context menus.
 */
namespace Seagull.DataViewer.BarTender
{
    delegate void DelegatePreviewReady(PreviewReadyEventArgs e);
    delegate void DelegateKey(int key);
    delegate void DelegateLabelObject(Seagull.DataViewer.DataAccess.LabelObject labelObject);

    public delegate void DelegateGridMenu(DevExpress.XtraGrid.Views.Grid.GridView sender, DevExpress.XtraGrid.Menu.GridViewMenu menu);

    delegate void DelegateLoadCollection(DevExpress.Xpo.XPCollection collection);

    delegate void PreviewReadyEventHandler(object sender, PreviewReadyEventArgs e);
}
