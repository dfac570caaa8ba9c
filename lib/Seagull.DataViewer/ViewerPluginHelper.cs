using System;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer
{
    /// <summary>Helpers the plug-ins share for the time span and their filter strings.</summary>
    public static class ViewerPluginHelper
    {
        /// <summary>The first moment of the time span (UTC), or null for all rows.</summary>
        public static DateTime? GetStart(TimeSpans span, DateTime nowUtc)
        {
            switch (span)
            {
                case TimeSpans.Today: return nowUtc.Date;
                case TimeSpans.LastWeek: return nowUtc.AddDays(-7);
                case TimeSpans.LastMonth: return nowUtc.AddMonths(-1);
                default: return null;
            }
        }

        /// <summary>A criteria string that keeps the rows of the time span, or "" for all rows.</summary>
        public static string CreateFilterString(TimeSpans span, string field)
        {
            DateTime? start = GetStart(span, DateTime.UtcNow);
            return start == null ? string.Empty : "[" + field + "] >= #" + start.Value.ToString("yyyy-MM-dd HH:mm:ss") + "#";
        }

        /// <summary>Sets the plug-in's time span from the bar's time span combo (its items in TimeSpans order) and reloads it.</summary>
        public static void UpdateTimeSpan(IViewerPlugin plugin, DevExpress.XtraEditors.Repository.RepositoryItemComboBox items, DevExpress.XtraBars.BarEditItem item)
        {
            int index = items.Items.IndexOf(item.EditValue);
            if (index < 0 || !Enum.IsDefined(typeof(TimeSpans), index))
                return;
            plugin.CurrentTimeSpan = (TimeSpans)index;
            plugin.Populate();
        }

        /// <summary>Joins two criteria strings with And, leaving out empty ones.</summary>
        public static string And(string first, string second)
        {
            if (string.IsNullOrEmpty(first)) return second ?? string.Empty;
            if (string.IsNullOrEmpty(second)) return first;
            return "(" + first + ") And (" + second + ")";
        }
    }
}
