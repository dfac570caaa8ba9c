/*
 * Declares internal delegate signatures for the Reprint code: two parameterless ones returning a
 * print job or its summary, and void callbacks taking a label object, label details or an integer
 * key; those last two shadow same-named BarTender delegates.
 */
using DevExpress.Data;
using DevExpress.Xpo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BtSystem.DevExpressUtil;

using Seagull.BtSystem;
using Seagull.DataViewer.BarTender;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer.BarTender.Reprint
{
    delegate PrintJob DelegatePrintJobRet ();
    delegate PrintJobSummary DelegatePrintJobSummaryRet ();
    delegate void DelegateLabelObject(LabelObject labelObject);
    delegate void DelegateLabelDetails(LabelDetails label);
    delegate void DelegateKey(int key);
}
