using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	#region ...CodeGen...
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42"), System.SerializableAttribute(), System.Diagnostics.DebuggerStepThroughAttribute(), System.ComponentModel.DesignerCategoryAttribute("code"), System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true), System.Xml.Serialization.XmlRootAttribute(ElementName = "XMLScript", Namespace = "", IsNullable = false)]
	public partial class Request
	{
		
		private RequestCommand[] commandField;
		
		private string versionField;
		
		private string nameField;
		
		private string idField;
		
		private string unlockCodeField;
		
		private string noNamespaceSchemaLocationField;
		
		[System.Xml.Serialization.XmlElementAttribute("Command")]
		public RequestCommand[] Commands
		{
			get
			{
				return this.commandField;
			}
			set
			{
				this.commandField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Version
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
		public string ID
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string UnlockCode
		{
			get
			{
				return this.unlockCodeField;
			}
			set
			{
				this.unlockCodeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string noNamespaceSchemaLocation
		{
			get
			{
				return this.noNamespaceSchemaLocationField;
			}
			set
			{
				this.noNamespaceSchemaLocationField = value;
			}
		}
	}
	#endregion ...CodeGen...
}
