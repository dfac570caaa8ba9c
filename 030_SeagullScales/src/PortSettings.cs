/*
 * Base for port settings: holds the port name and a modified flag. Clone makes a shallow copy and
 * clears IsModified on the copy.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Seagull.Scales
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    public class PortSettings : ICloneable
    {
        string _portName;
        bool _isModified;

        [XmlElement("PortName")]
		public string PortName
		{
			get { return _portName; }
			// Assigning PortName does not set IsModified, unlike the property setters in the
			// subclasses.
			set { _portName = value; }
		}

        public bool IsModified
        {
            get { return _isModified; }
            set { _isModified = value; }
        }

        public virtual object Clone()
        {
            PortSettings clone = (PortSettings)MemberwiseClone();
            clone.IsModified = false;
            return clone;
        }
    }
}
