namespace Seagull.BtSystem.Server
{
	using System;
	using System.IO;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;

	/// <remarks />
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	public class RequestCommand
	{

		private XmlRequestCommandDataServices dataServicesField;

		private RequestCommandExportPreview[] previewsField;

		private RequestCommandExportPreviewLabel[] labelPreviewsField;

		private RequestCommandExportPreviewPage[] pagePreviewsField;

		private RequestCommandPrint[] printsField;

		private RequestCommandReprint[] reprintsField;

		private RequestCommandReturnChecksum[] checksumsField;

		private int repeatCountField = 1;

		private bool repeatCountFieldSpecified;

		private string nameField;

		/// <remarks/>
		[XmlElementAttribute("BtSystem", typeof(XmlRequestCommandDataServices))]
		public XmlRequestCommandDataServices DataServices
		{
			get { return this.dataServicesField; }
			set { this.dataServicesField = value; }
		}

		/// <remarks/>
		[XmlElementAttribute("ExportPrintPreviewToImage", typeof(RequestCommandExportPreview))]
		public RequestCommandExportPreview[] ExportPrintPreviewToImage
		{
			get { return this.previewsField; }
			set { this.previewsField = value; }
		}
		/// <remarks/>
		[XmlElementAttribute("ExportLabelToImage", typeof(RequestCommandExportPreviewLabel))]
		public RequestCommandExportPreviewLabel[] ExportLabelToImage
		{
			get { return this.labelPreviewsField; }
			set { this.labelPreviewsField = value; }
		}

		/// <remarks />
		[XmlElementAttribute("ExportPageToImage", typeof(RequestCommandExportPreviewPage))]
		public RequestCommandExportPreviewPage[] ExportPageToImage
		{
			get { return this.pagePreviewsField; }
			set { this.pagePreviewsField = value; }
		}

		/// <remarks/>
		[XmlElementAttribute("Print", typeof(RequestCommandPrint))]
		public RequestCommandPrint[] Prints
		{
			get { return this.printsField; }
			set { this.printsField = value; }
		}

		/// <remarks/>
		[XmlElementAttribute("Reprint", typeof(RequestCommandReprint))]
		public RequestCommandReprint[] Reprints
		{
			get { return this.reprintsField; }
			set { this.reprintsField = value; }
		}

		/// <remarks/>
		[XmlElementAttribute("ReturnChecksum", typeof(RequestCommandReturnChecksum))]
		public RequestCommandReturnChecksum[] Checksums
		{
			get { return this.checksumsField; }
			set { this.checksumsField = value; }
		}

		/// <remarks/>
		[XmlAttributeAttribute()]
		public int RepeatCount
		{
			get { return this.repeatCountField; }
			set { this.repeatCountField = value < 1 ? 1 : value; }
		}

		/// <remarks/>
		[XmlIgnoreAttribute()]
		public bool RepeatCountSpecified
		{
			get { return this.repeatCountFieldSpecified && this.repeatCountField > 1; }
			set { this.repeatCountFieldSpecified = value; }
		}

		/// <remarks/>
		[XmlAttributeAttribute()]
		public string Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute("RequestCommandDataServices", Namespace = "", IsNullable = true, ElementName = "BtSystem")]
	public class XmlRequestCommandDataServices
	{
		/// <summary>Deserialize a request command to a XmlRequestCommandDataServices object</summary>
		/// <param name="xml">A properly formed XML request command</param>
		/// <returns>A fully populated XmlRequestCommandDataServices object</returns>
		public static XmlRequestCommandDataServices Deserialize(string xml)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(XmlRequestCommandDataServices));
			using (TextReader textReader = new StringReader(xml))
			{
				return (XmlRequestCommandDataServices)serializer.Deserialize(textReader);
			}
		}

		private System.Guid requestGuidField;

		private string userField;

		private BtSystemReprintInfo reprintInfoField;

		private int numberSerializedLabelsField;

		private bool numberSerializedLabelsFieldSpecified;

		private int numberIdenticalCopiesField;

		private bool numberIdenticalCopiesFieldSpecified;
		/// <remarks/>
		[XmlAttributeAttribute()]
		public System.Guid RequestGuid
		{
			get { return this.requestGuidField; }
			set { this.requestGuidField = value; }
		}

		/// <remarks/>
		[XmlAttributeAttribute()]
		public string User
		{
			get { return this.userField; }
			set { this.userField = value; }
		}

		/// <remarks/>
		[XmlElementAttribute("ReprintInfo", typeof(BtSystemReprintInfo))]
		public BtSystemReprintInfo ReprintInfo
		{
			get { return this.reprintInfoField; }
			set { this.reprintInfoField = value; }
		}

		/// <remarks/>
		public int NumberSerializedLabels
		{
			get { return this.numberSerializedLabelsField; }
			set { this.numberSerializedLabelsField = value; }
		}

		/// <remarks/>
		[XmlIgnoreAttribute()]
		public bool NumberSerializedLabelsSpecified
		{
			get { return this.numberSerializedLabelsFieldSpecified; }
			set { this.numberSerializedLabelsFieldSpecified = value; }
		}

		/// <remarks/>
		public int NumberIdenticalCopies
		{
			get { return this.numberIdenticalCopiesField; }
			set { this.numberIdenticalCopiesField = value; }
		}

		/// <remarks/>
		[XmlIgnoreAttribute()]
		public bool NumberIdenticalCopiesSpecified
		{
			get { return this.numberIdenticalCopiesFieldSpecified; }
			set { this.numberIdenticalCopiesFieldSpecified = value; }
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute("BtSystemReprintInfo", Namespace = "", IsNullable = true, ElementName = "ReprintInfo")]
	public class BtSystemReprintInfo
	{
		private int printJobIdField;

		private int formatIdField;

		private bool databaseFormatUsedField;

		/// <remarks/>
		[XmlElementAttribute()]
		public int PrintJobID
		{
			get { return this.printJobIdField; }
			set { this.printJobIdField = value; }
		}

		/// <remarks/>
		[XmlElementAttribute()]
		public int FormatID
		{
			get { return this.formatIdField; }
			set { this.formatIdField = value; }
		}

		/// <remarks/>
		[XmlElementAttribute()]
		public bool DatabaseFormatUsed
		{
			get { return this.databaseFormatUsedField; }
			set { this.databaseFormatUsedField = value; }
		}
	}

}
