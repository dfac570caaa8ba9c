using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// A combobox item in the select protocol manager - with the internal name, and display name.
    /// Internal names are what needs to be shared across.
    /// </summary>
    public class ComboBoxItem
    {
        #region Private Members
        private string _name;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Intializes the combo box item, such as PS2 with a name, PS2.  Use this
        /// For Generic protocols.
        /// </summary>
        public ComboBoxItem(string name)
        {
            _name = name;
        }

        #endregion

        #region Public Property
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Override ToString to specifiy what will be displayed in the comboBox
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
        #endregion
    }


    /// <summary>
    /// Shows the display name through Name and ToString while keeping the internal protocol name
    /// separately in ProtocolName.
    /// </summary>
    internal class ProtocolComboBoxItem : ComboBoxItem
    {
        string _protocolName = string.Empty;

        public ProtocolComboBoxItem(string protocolName, string displayName) : base(displayName)
        {
            _protocolName = protocolName;
        }

        public string ProtocolName
        {
            get { return _protocolName; }
        }
    }


    /// <summary>
    /// This attribute class is used to distingush between a scale model description attribute in the
    /// code base from the Description attribute defined in the Desctiption Class
    /// </summary>
    internal class ScaleDisplayDescriptionAttribute : DescriptionAttribute
    {
        private string _stringId;

        public ScaleDisplayDescriptionAttribute(string stringId)
        {
            _stringId = stringId;
        }

        /// <summary>
        /// Looked up in the resources on every read, with the string id as the key. An id missing
        /// from the resources yields null.
        /// </summary>
        public override string Description
        {
            get { return Resources.ResourceManager.GetString(_stringId); }
        }
    }
}
