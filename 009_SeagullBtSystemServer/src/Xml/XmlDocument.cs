using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// XML (de)serialization of the service's request, response and result documents.
	/// </summary>
	public abstract class XmlDocumentBase<T> where T : class
	{
		private static readonly XmlSerializer m_serializer = new XmlSerializer(typeof(T));

		public static string Serialize(T document)
		{
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			using (XmlWriter writer = XmlWriter.Create(sb, settings))
				m_serializer.Serialize(writer, document);
			return sb.ToString();
		}

		/// <summary>
		/// The document in the text; null for empty text.
		/// </summary>
		public static T Deserialize(string xml)
		{
			if (string.IsNullOrEmpty(xml))
				return null;
			using (StringReader reader = new StringReader(xml))
				return (T)m_serializer.Deserialize(reader);
		}
	}
}
