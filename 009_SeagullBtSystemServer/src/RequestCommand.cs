using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42"), System.SerializableAttribute(), System.Diagnostics.DebuggerStepThroughAttribute(), System.ComponentModel.DesignerCategoryAttribute("code"), System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true), System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public partial class RequestCommandExportPreviewLabel
	{
		
		private string folderField;
		
		private string fileNameTemplateField;
		
		private string imageFormatTypeField;
		
		private string colorsField;
		
		private string dPIField;
		
		private int backgroundColorField;
		
		private bool overwriteField;
		
		private FormatForReprintType formatField;
		
		private PrintSetupBasicType printSetupField;
		
		private PagesTypePageLabel labelField;
		
		private bool returnImageInResponseField;
		
		public FormatForReprintType Format
		{
			get
			{
				return this.formatField;
			}
			set
			{
				this.formatField = value;
			}
		}
		
		public string Folder
		{
			get
			{
				return this.folderField;
			}
			set
			{
				this.folderField = value;
			}
		}
		
		public string FileNameTemplate
		{
			get
			{
				return this.fileNameTemplateField;
			}
			set
			{
				this.fileNameTemplateField = value;
			}
		}
		
		public string ImageFormatType
		{
			get
			{
				return this.imageFormatTypeField;
			}
			set
			{
				this.imageFormatTypeField = value;
			}
		}
		
		public string Colors
		{
			get
			{
				return this.colorsField;
			}
			set
			{
				this.colorsField = value;
			}
		}
		
		public string DPI
		{
			get
			{
				return this.dPIField;
			}
			set
			{
				this.dPIField = value;
			}
		}
		
		public int BackgroundColor
		{
			get
			{
				return this.backgroundColorField;
			}
			set
			{
				this.backgroundColorField = value;
			}
		}
		
		public bool Overwrite
		{
			get
			{
				return this.overwriteField;
			}
			set
			{
				this.overwriteField = value;
			}
		}

		public PrintSetupBasicType PrintSetup
		{
			get
			{
				return this.printSetupField;
			}
			set
			{
				this.printSetupField = value;
			}
		}

		public PagesTypePageLabel Label
		{
			get
			{
				return this.labelField;
			}
			set
			{
				this.labelField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ReturnImageInResponse
		{
			get
			{
				return this.returnImageInResponseField;
			}
			set
			{
				this.returnImageInResponseField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42"), System.SerializableAttribute(), System.Diagnostics.DebuggerStepThroughAttribute(), System.ComponentModel.DesignerCategoryAttribute("code"), System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true), System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public partial class RequestCommandExportPreview
	{
		
		private string folderField;
		
		private string fileNameTemplateField;
		
		private string imageFormatTypeField;
		
		private string colorsField;
		
		private string dPIField;

		private bool overwriteField;
		
		private FormatForReprintType formatField;
		
		private PrintSetupBasicType printSetupField;
		
		private bool returnImageInResponseField;
		
		public string Folder
		{
			get
			{
				return this.folderField;
			}
			set
			{
				this.folderField = value;
			}
		}
		
		public string FileNameTemplate
		{
			get
			{
				return this.fileNameTemplateField;
			}
			set
			{
				this.fileNameTemplateField = value;
			}
		}
		
		public string ImageFormatType
		{
			get
			{
				return this.imageFormatTypeField;
			}
			set
			{
				this.imageFormatTypeField = value;
			}
		}
		
		public string Colors
		{
			get
			{
				return this.colorsField;
			}
			set
			{
				this.colorsField = value;
			}
		}
		
		public string DPI
		{
			get
			{
				return this.dPIField;
			}
			set
			{
				this.dPIField = value;
			}
		}
		
		public bool Overwrite
		{
			get
			{
				return this.overwriteField;
			}
			set
			{
				this.overwriteField = value;
			}
		}
		
		public FormatForReprintType Format
		{
			get
			{
				return this.formatField;
			}
			set
			{
				this.formatField = value;
			}
		}

		public PrintSetupBasicType PrintSetup
		{
			get
			{
				return this.printSetupField;
			}
			set
			{
				this.printSetupField = value;
			}
		}

		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ReturnImageInResponse
		{
			get
			{
				return this.returnImageInResponseField;
			}
			set
			{
				this.returnImageInResponseField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42"), System.SerializableAttribute(), System.Diagnostics.DebuggerStepThroughAttribute(), System.ComponentModel.DesignerCategoryAttribute("code"), System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true), System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public partial class RequestCommandReturnChecksum
	{
		
		private string nameField;
		
		private string printerField;
		
		private int versionField;
		
		private bool versionFieldSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Printer
		{
			get
			{
				return this.printerField;
			}
			set
			{
				this.printerField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int Version
		{
			get
			{
				return this.versionField;
			}
			set
			{
				this.versionField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool VersionSpecified
		{
			get
			{
				return this.versionFieldSpecified;
			}
			set
			{
				this.versionFieldSpecified = value;
			}
		}
	}
}
