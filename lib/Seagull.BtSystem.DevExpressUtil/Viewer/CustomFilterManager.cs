/*
 * Drives a grid's filter panel from three layout inputs: the view combo, the time span combo and
 * the group's expanded state. The constructor hooks each of them to Update, which shows the
 * controls of the current mode and picks one of four panel heights. TimeFilterString turns the
 * selected span into criteria on the field given to the constructor, with UTC date literals. The
 * owner refilters when FilterUpdateNeeded is raised by RequestUpdate and reacts to ViewChanged
 * after a view switch.
 */
using System;
using System.Globalization;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>
    /// The filter panel of a grid: the view combo (with its custom entry that shows the filter
    /// editor), the time span combo (all, today, last week, last month, custom) and the custom
    /// date and time range; it builds the time criteria of the time field.
    /// </summary>
    public class CustomFilterManager
    {
        /// <summary>
        /// These are positions in the time span combo, so its items must be listed in this order.
        /// </summary>
        private const int TimeSpanAll = 0, TimeSpanToday = 1, TimeSpanLastWeek = 2, TimeSpanLastMonth = 3, TimeSpanCustom = 4;
        private readonly LayoutControl _layout;
        private readonly LayoutControlGroup _group;
        private readonly LayoutControlItem _dateFrom, _dateTo, _timeFrom, _timeTo, _view, _timeSpan, _filter;
        private readonly string _field;

        public CustomFilterManager(LayoutControl layout, LayoutControlGroup group, LayoutControlItem dateFrom, LayoutControlItem dateTo,
            LayoutControlItem timeFrom, LayoutControlItem timeTo, LayoutControlItem view, LayoutControlItem timeSpan, LayoutControlItem filter, string field)
        {
            _layout = layout;
            _group = group;
            _dateFrom = dateFrom;
            _dateTo = dateTo;
            _timeFrom = timeFrom;
            _timeTo = timeTo;
            _view = view;
            _timeSpan = timeSpan;
            _filter = filter;
            _field = field;
            // Update runs before ViewChanged is raised, so handlers see the panel already laid out
            // for the new view.
            ViewCombo.SelectedIndexChanged += (s, e) => { Update(); if (ViewChanged != null) ViewChanged(this, EventArgs.Empty); };
            TimeSpanCombo.SelectedIndexChanged += (s, e) => Update();
            _group.ExpandedChanged += (s, e) => Update();
        }

        public event EventHandler ViewChanged;
        public event EventHandler FilterUpdateNeeded;

        /// <summary>
        /// Left unset, it is 0, and the first view counts as the custom filter view.
        /// </summary>
        public int CustomViewIndex { get; set; }
        public int HeightGroupHidden { get; set; }
        public int HeightCustomFilter { get; set; }
        public int HeightTimeSpanCustom { get; set; }
        public int HeightTimeSpanNoCustom { get; set; }

        private ComboBoxEdit ViewCombo { get { return (ComboBoxEdit)_view.Control; } }
        private ComboBoxEdit TimeSpanCombo { get { return (ComboBoxEdit)_timeSpan.Control; } }

        /// <summary>Shows or hides the whole filter panel.</summary>
        public bool PanelVisible { get { return _layout.Visible; } set { _layout.Visible = value; } }

        public bool IsCustomFilterMode { get { return ViewCombo.SelectedIndex == CustomViewIndex; } }
        private bool IsCustomTimeSpan { get { return TimeSpanCombo.SelectedIndex == TimeSpanCustom; } }

        /// <summary>Shows the controls of the current mode and sizes the panel to them.</summary>
        public void Update()
        {
            // Custom filter mode hides the time span combo, so a custom time span only counts
            // outside it.
            bool custom = IsCustomFilterMode, customTime = !custom && IsCustomTimeSpan;
            LayoutVisibility time = customTime ? LayoutVisibility.Always : LayoutVisibility.Never;
            _dateFrom.Visibility = _dateTo.Visibility = _timeFrom.Visibility = _timeTo.Visibility = time;
            _timeSpan.Visibility = custom ? LayoutVisibility.Never : LayoutVisibility.Always;
            _filter.Visibility = custom ? LayoutVisibility.Always : LayoutVisibility.Never;
            // A collapsed group wins over every mode. Otherwise the custom filter's height comes
            // next, then the custom span's, then the plain one.
            _layout.Height = !_group.Expanded ? HeightGroupHidden : custom ? HeightCustomFilter : customTime ? HeightTimeSpanCustom : HeightTimeSpanNoCustom;
            _layout.PerformLayout();
        }

        /// <summary>Asks the owner to filter again (the Apply button's part).</summary>
        public void RequestUpdate()
        {
            if (FilterUpdateNeeded != null)
                FilterUpdateNeeded(this, EventArgs.Empty);
        }

        /// <summary>The time criteria of the selected time span, "" for all times.</summary>
        public string TimeFilterString
        {
            get
            {
                // The last week and last month spans count back from this UTC instant. Today
                // starts at local midnight converted to UTC, so at UTC+2 it begins at 22:00 UTC
                // the day before.
                DateTime now = DateTime.UtcNow;
                switch (TimeSpanCombo.SelectedIndex)
                {
                    case TimeSpanToday: return Since(DateTime.Today.ToUniversalTime());
                    case TimeSpanLastWeek: return Since(now.AddDays(-7));
                    case TimeSpanLastMonth: return Since(now.AddMonths(-1));
                    case TimeSpanCustom:
                        // The date comes from the date edit and the time of day from the time
                        // edit. The sum is read as local time before conversion.
                        DateTime from = ((DateEdit)_dateFrom.Control).DateTime.Date + ((TimeEdit)_timeFrom.Control).Time.TimeOfDay;
                        DateTime to = ((DateEdit)_dateTo.Control).DateTime.Date + ((TimeEdit)_timeTo.Control).Time.TimeOfDay;
                        // Both ends are inclusive.
                        return Since(from.ToUniversalTime()) + " And [" + _field + "] <= " + Literal(to.ToUniversalTime());
                    // This covers All and also no selection (index -1), giving an empty string
                    // that filters nothing.
                    default: return string.Empty;
                }
            }
        }

        private string Since(DateTime utc) { return "[" + _field + "] >= " + Literal(utc); }

        /// <summary>
        /// The invariant culture keeps the format fixed under any UI culture. Fractions of a second
        /// are dropped, so a bound can shift by up to a second.
        /// </summary>
        private static string Literal(DateTime utc) { return "#" + utc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#"; }
    }
}
