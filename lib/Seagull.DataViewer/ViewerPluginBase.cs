using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraNavBar;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>
    /// What the plug-ins share: their navigation group and its links, the events to the host, the
    /// current time span and the data check.
    /// </summary>
    public abstract class ViewerPluginBase
    {
        protected NavBarGroup m_navBarGroup = new NavBarGroup();

        public event QueryConnections QueryConnections;
        public event DelegateViewerPluginBool GetFocus;
        public event DelegateBool OnSetTimespanVisible;

        public abstract string Name { get; }
        public virtual int DesiredIndex { get { return 0; } }
        public abstract bool IsDataAvailable { get; }
        public abstract Control MainControl { get; }

        public NavBarGroup NavGroup { get { return m_navBarGroup; } }
        public PluginControl MyPluginControl { get; set; }
        public TimeSpans CurrentTimeSpan { get; set; }

        protected abstract string GetViewSelectorName(object filterType);
        protected abstract string GetViewTitleName(object filterType);

        /// <summary>Adds a link for the filter to the group; its Tag is the filter.</summary>
        protected NavBarItemLink CreateNavBarLinkItem(object filterType, int imageIndex, NavBarLinkEventHandler handler)
        {
            if (m_navBarGroup.Caption == null)
                m_navBarGroup.Caption = Name;
            NavBarItem item = new NavBarItem(GetViewSelectorName(filterType)) { Tag = filterType, SmallImageIndex = imageIndex };
            item.LinkClicked += handler;
            return m_navBarGroup.ItemLinks.Add(item);
        }

        protected void CallSetTimespanVisible(bool visible)
        {
            if (OnSetTimespanVisible != null)
                OnSetTimespanVisible(visible);
        }

        /// <summary>Asks the host to show this plug-in; without a host the plug-in has the focus.</summary>
        protected bool CallGetFocus()
        {
            return GetFocus == null || GetFocus(this as IViewerPlugin);
        }

        protected XpoDatabaseConnection CallQueryConnections()
        {
            return QueryConnections != null ? QueryConnections() : XpoDatabaseConnection.Instance;
        }

        /// <summary>True when the database holds at least one row of the persistent class.</summary>
        protected bool CheckForData(Type type)
        {
            try
            {
                XpoDatabaseConnection connection = CallQueryConnections();
                return connection.IsConnected && new XPCollection(connection.Session, type) { TopReturnedObjects = 1 }.Count > 0;
            }
            catch
            {
                return false;
            }
        }

        public void UpdatePanelNames()
        {
            if (MyPluginControl != null)
                MyPluginControl.UpdatePanelNames();
        }

        /// <summary>Writes the main grid's rows to a tab-separated file the user picks.</summary>
        public void ExportView()
        {
            BasePluginMainControl main = MainControl as BasePluginMainControl;
            if (main == null)
                return;
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Text (*.txt)|*.txt" })
                if (dialog.ShowDialog() == DialogResult.OK)
                    File.WriteAllText(dialog.FileName, main.ExportText(), Encoding.UTF8);
        }
    }
}
