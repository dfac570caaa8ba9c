/*
 * Maps one application to a 32-bit actions value and round-trips it through an ApplicationLogging
 * XML element. The XML constructor reads the attributes that ToXml writes.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Seagull.Security
{
	public class ApplicationLoggingElement
	{
		SecurityApplication _application;
		uint _actions;

		public ApplicationLoggingElement(SecurityApplication application)
		{
			_application = application;
		}

		public ApplicationLoggingElement(XmlNode elementNode)
		{
			// ToXml stores the application as its integer value, and Enum.Parse accepts that
			// numeric string as well as a member name.
			_application = (SecurityApplication)Enum.Parse(typeof(SecurityApplication), elementNode.Attributes["Application"].Value);
			// AllowHexSpecifier takes bare hex digits with no 0x prefix, matching the X8 form
			// written by ToXml.
			_actions = uint.Parse(elementNode.Attributes["Actions"].Value, System.Globalization.NumberStyles.AllowHexSpecifier);
		}

		public SecurityApplication Application
		{
			get { return _application; }
			set { _application = value; }
		}

		public uint Actions
		{
			get { return _actions; }
			set { _actions = value; }
		}

		public XmlElement ToXml(XmlDocument doc)
		{
			XmlElement element = doc.CreateElement("ApplicationLogging");
			element.SetAttribute("Application", ((int)_application).ToString());
			// X8 always gives eight uppercase hex digits; for example, 0x1F becomes 0000001F.
			element.SetAttribute("Actions", _actions.ToString("X8"));
			return element;
		}
	}
}
