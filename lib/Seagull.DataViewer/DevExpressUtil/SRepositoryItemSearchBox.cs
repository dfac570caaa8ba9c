using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Seagull.BtSystem.UI;

namespace Seagull.DataViewer.DevExpressUtil
{
    /// <summary>
    /// The search box of a bar: Enter or its button searches the plug-in for the text; while a
    /// search is applied the button clears it (its image switches between search and clear).
    /// </summary>
    public class SRepositoryItemSearchBox : RepositoryItemComboBox
    {
        private ISupportSearch _plugin;
        private BarEditItem _item;
        private BarButtonItem _button;
        private bool _searching;

        public event EventHandler QueryFocus;

        public string IdleText { get; set; }

        public void Initialize(ISupportSearch plugin, BarEditItem item, BarButtonItem button, int allJobsIndex, int clearImageIndex)
        {
            _plugin = plugin;
            _item = item;
            _button = button;
            item.ItemClick += (s, e) => Search();
            button.ItemClick += (s, e) => { if (_searching) Clear(); else Search(); };
            plugin.SuccessfulSearch += sender => SetSearching(true);
            plugin.FailedSearch += sender => SetSearching(false);
        }

        private void SetSearching(bool searching)
        {
            _searching = searching;
            _button.Caption = searching ? "Clear" : "Search";
        }

        public void Search()
        {
            string text = Convert.ToString(_item.EditValue);
            if (string.IsNullOrEmpty(text))
            {
                if (QueryFocus != null)
                    QueryFocus(this, EventArgs.Empty);
                return;
            }
            _plugin.Search(text);
        }

        public void Clear()
        {
            _plugin.ClearSearch();
            SetSearching(false);
        }
    }
}
