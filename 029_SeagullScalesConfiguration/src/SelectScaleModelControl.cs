using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Lists the scale models of a models depot, by manufacturer, for the user to pick one.
    /// </summary>
    public class SelectScaleModelControl : UserControl
    {
        private readonly ListView _modelsListView = new ListView();

        public SelectScaleModelControl()
        {
            _modelsListView.Dock = DockStyle.Fill;
            _modelsListView.View = View.Details;
            _modelsListView.FullRowSelect = true;
            _modelsListView.HideSelection = false;
            _modelsListView.MultiSelect = false;
            _modelsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _modelsListView.Columns.Add("Manufacturer", 150);
            _modelsListView.Columns.Add("Model", 220);
            Controls.Add(_modelsListView);
        }

        /// <summary>The name of the chosen model, or null when none is chosen.</summary>
        public string SelectedScaleModelName
        {
            get
            {
                return _modelsListView.SelectedItems.Count > 0 ? ((ScaleModel)_modelsListView.SelectedItems[0].Tag).Name : null;
            }
        }

        /// <summary>Fills the list with each model once (old names map to the same model), and selects the first.</summary>
        public void Initialize(ScaleModelsDepot scaleModelsDepot)
        {
            List<ScaleModel> models = new List<ScaleModel>();
            foreach (ScaleModel model in scaleModelsDepot.ModelsMap.Values)
            {
                if (!models.Contains(model))
                    models.Add(model);
            }
            models.Sort(delegate (ScaleModel a, ScaleModel b)
            {
                int result = string.Compare(a.ManufacturerName, b.ManufacturerName, StringComparison.CurrentCultureIgnoreCase);
                return result != 0 ? result : string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase);
            });
            _modelsListView.Items.Clear();
            foreach (ScaleModel model in models)
            {
                ListViewItem item = new ListViewItem(new string[] { model.ManufacturerName, model.Name });
                item.Tag = model;
                _modelsListView.Items.Add(item);
            }
            if (_modelsListView.Items.Count > 0)
                _modelsListView.Items[0].Selected = true;
        }
    }
}
