using System;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Seagull.Framework.About.Library
{
	/// <summary>
	/// Provides persistent support for the standard dataset property collection object.
	/// </summary>
	/// <remarks>Supports both binary and xml serialization formats</remarks>
	[Serializable]
	public class PersistentPropertyCollection : PropertyCollection, IXmlSerializable
	{
		#region Member Variables

		private PersistentPropertyCollectionTypeConverter _typeConverter = null;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Public constructor.
		/// </summary>
		public PersistentPropertyCollection(PersistentPropertyCollectionTypeConverter typeConverter)
		{
			// With a null converter, reading and writing skip every property.
			_typeConverter = typeConverter;
		}

		public PersistentPropertyCollection()
		{
			_typeConverter = new PersistentPropertyCollectionTypeConverter();
		}
		#endregion Constructor

		#region IXmlSerializable members

		/// <summary>
		/// This method is called by the XmlSerializer when writing/reading
		/// this class instance. Should always return null.
		/// </summary>
		/// <returns>always null</returns>
		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// This method is called by the XmlSerializer when reading a
		/// previously written class instance. It should read consecutive
		/// Xml elements that provide this class with data needed for it's members.
		/// Subsequent items in the xml stream may skip versions of this class.
		/// </summary>
		/// <param name="reader">XmlReader</param>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// Reads every following node until the reader ends. Each Property element with a
			// non-empty Name attribute can become an entry.
			while (reader.Read())
			{
				if ((reader.LocalName == "Property") && reader.HasAttributes)
				{
					string propName = reader.GetAttribute("Name");

					if (!String.IsNullOrEmpty(propName))
					{
						string propType = reader.GetAttribute("Type");
						// Moves to the child node whose Value holds the serialized text.
						reader.Read();

						if (_typeConverter != null)
						{
							if (_typeConverter.CanConvertFrom(propType))
							{
								object propValue = _typeConverter.ConvertFromXmlString(reader.Value, propType);

								if (propValue != null)
								{
									// Values the converter returns as null are dropped. Add throws
									// on a name already present, as for any Hashtable.
									Add(propName, propValue);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This method is called by the XmlSerializer when writing/reading
		/// this class instance. It should write consecutive Xml elements
		/// that provide this class with data needed for it's members.
		/// Subsequent items in the xml stream may skip versions of this class.
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			string propName;
			object propValue;
			string propType;
			string textValue;

			foreach (object key in Keys)
			{
				propName = key.ToString();
				propValue = this[propName];
				// Only the short type name is written; the reader hands that same string to the
				// converter.
				propType = propValue.GetType().Name;

				if (_typeConverter != null)
				{
					if (_typeConverter.CanConvertTo(propValue))
					{
						textValue = _typeConverter.ConvertToXmlString(propValue);

						// A property whose text is null is not written, so it is missing after a
						// read.
						if (textValue != null)
						{
							writer.WriteStartElement("Property");
							writer.WriteAttributeString("Name", propName);
							writer.WriteAttributeString("Type", propType);
							writer.WriteString(textValue);
							writer.WriteEndElement();
						}
					}
				}
			}
		}
		#endregion IXmlSerializable members
	}
}
