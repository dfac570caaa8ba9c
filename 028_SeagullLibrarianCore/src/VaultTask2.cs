using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using System.Xml.XPath;
using Seagull.Framework;

namespace Seagull.Librarian.Core
{
	#region <VaultMaintenanceTask2>

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class DataServiceMaintenanceTasksTask : RwLock, ICloneable, IEquatable<DataServiceMaintenanceTasksTask>
	{
		private DataServiceMaintenanceTasksTaskSchedule scheduleField;
		private MessagesType messagesField;
		private string archiveFileField;
		private bool archiveFileSerializedField;
		private DataServiceMaintenanceTasksTaskAction[] actionsField;
		private DataServiceMaintenanceTasksTaskActionType typeField;
		private PeriodUnitType periodUnitField;
		private bool periodUnitFieldSpecified;
		private int olderThanField;
		private bool olderThanFieldSpecified;
		private string nameField;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public DataServiceMaintenanceTasksTaskActionType Type
		{
			get { return this.GetValueWithLock<DataServiceMaintenanceTasksTaskActionType>(this.typeField); }
			set { this.SetValueWithLock<DataServiceMaintenanceTasksTaskActionType>(ref this.typeField, value); }
		}

		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string ArchiveFile
		{
			get { return this.GetValueWithLock<string>(this.archiveFileField); }
			set { this.SetValueWithLock<string>(ref this.archiveFileField, value); }
		}

		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool ArchiveFileSerialized
		{
			get { return this.GetValueWithLock<bool>(this.archiveFileSerializedField); }
			set { this.SetValueWithLock<bool>(ref this.archiveFileSerializedField, value); }
		}

		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataServiceMaintenanceTasksTaskSchedule Schedule
		{
			get { return this.GetValueWithLock<DataServiceMaintenanceTasksTaskSchedule>(this.scheduleField); }
			set { this.SetValueWithLock<DataServiceMaintenanceTasksTaskSchedule>(ref this.scheduleField, value); }
		}

		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public MessagesType Messages
		{
			get { return this.GetValueWithLock<MessagesType>(this.messagesField); }
			set { this.SetValueWithLock<MessagesType>(ref this.messagesField, value); }
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public PeriodUnitType PeriodUnit
		{
			get { return this.GetValueWithLock<PeriodUnitType>(this.periodUnitField); }
			set { this.SetValueWithLock<PeriodUnitType>(ref this.periodUnitField, value); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PeriodUnitSpecified
		{
			get { return this.GetValueWithLock<bool>(this.periodUnitFieldSpecified); }
			set { this.SetValueWithLock<bool>(ref this.periodUnitFieldSpecified, value); }
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int OlderThan
		{
			get { return this.GetValueWithLock<int>(this.olderThanField); }
			set { this.SetValueWithLock<int>(ref this.olderThanField, value); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OlderThanSpecified
		{
			get { return this.GetValueWithLock<bool>(this.olderThanFieldSpecified); }
			set { this.SetValueWithLock<bool>(ref this.olderThanFieldSpecified, value); }
		}

		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("Action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public DataServiceMaintenanceTasksTaskAction[] Actions
		{
			get { return this.GetValueWithLock<DataServiceMaintenanceTasksTaskAction[]>(this.actionsField); }
			set { this.SetValueWithLock<DataServiceMaintenanceTasksTaskAction[]>(ref this.actionsField, value); }
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name
		{
			get { return this.GetValueWithLock<string>(this.nameField); }
			set { this.SetValueWithLock<string>(ref this.nameField, value); }
		}

		public object Clone()
		{
			DataServiceMaintenanceTasksTask clone = new DataServiceMaintenanceTasksTask();
			clone.Type = this.Type;
			clone.ArchiveFile = this.ArchiveFile;
			clone.ArchiveFileSerialized = this.ArchiveFileSerialized;
			if (this.Schedule != null)
			{
				clone.Schedule = (DataServiceMaintenanceTasksTaskSchedule)this.Schedule.Clone();
			}
			if (this.Messages != null)
			{
				clone.Messages = (MessagesType)this.Messages.Clone();
			}
			clone.PeriodUnit = this.PeriodUnit;
			clone.PeriodUnitSpecified = this.PeriodUnitSpecified;
			clone.OlderThan = this.OlderThan;
			clone.OlderThanSpecified = this.OlderThanSpecified;
			if (this.Actions != null)
			{
				clone.Actions = new DataServiceMaintenanceTasksTaskAction[this.Actions.Length];
				for (int i = 0; i < this.Actions.Length; i++)
				{
					if (this.Actions[i] != null)
					{
						clone.Actions[i] = (DataServiceMaintenanceTasksTaskAction)this.Actions[i].Clone();
					}
					else
					{
						clone.Actions[i] = null;
					}
				}
			}
			clone.Name = this.Name;

			return clone;
		}

		public static bool operator ==(DataServiceMaintenanceTasksTask x, DataServiceMaintenanceTasksTask y)
		{
			return XmlDataServiceHelper.Equal<DataServiceMaintenanceTasksTask>(x, y);
		}

		public static bool operator !=(DataServiceMaintenanceTasksTask x, DataServiceMaintenanceTasksTask y)
		{
			return !(x == y);
		}

		public override bool Equals(object obj)
		{
			return XmlDataServiceHelper.Equals<DataServiceMaintenanceTasksTask>(this, obj);
		}

		public override int GetHashCode()
		{
			int hashCode = this.OlderThan;
			if (this.Name != null)
			{
				hashCode ^= this.Name.GetHashCode();
			}

			return hashCode;
		}

		public bool Equals(DataServiceMaintenanceTasksTask other)
		{
			if (Object.ReferenceEquals(other, null)) return false;

			if (this.Type != other.Type) return false;
			if (this.ArchiveFile != other.ArchiveFile) return false;
			if (this.Schedule != other.Schedule) return false;
			if (this.Messages != other.Messages) return false;
			if (this.PeriodUnitSpecified != other.PeriodUnitSpecified) return false;
			if (this.PeriodUnit != other.PeriodUnit) return false;
			if (this.OlderThanSpecified != other.OlderThanSpecified) return false;
			if (this.OlderThan != other.OlderThan) return false;
			if (this.Actions != other.Actions)
			{
				if (this.Actions == null || other.Actions == null || this.Actions.Length != other.Actions.Length)
				{
					return false;
				}
				for (int i = 0; i < this.Actions.Length; i++)
				{
					if (this.Actions[i] != other.Actions[i])
					{
						return false;
					}
				}
			}
			if (this.Name != other.Name) return false;

			return true;
		}
	}

	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class DataServiceMaintenanceTasksTaskSchedule : RwLock, ICloneable, IEquatable<DataServiceMaintenanceTasksTaskSchedule>
	{
		private DataServiceMaintenanceTasksTaskFrequencyType frequencyField;
		private bool frequencyFieldSpecified;
		private DayOfWeek dayOfWeekField;
		private bool dayOfWeekFieldSpecified;
		private DateTime timeField;
		private bool timeFieldSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public DataServiceMaintenanceTasksTaskFrequencyType Frequency
		{
			get { return this.GetValueWithLock<DataServiceMaintenanceTasksTaskFrequencyType>(this.frequencyField); }
			set { this.SetValueWithLock<DataServiceMaintenanceTasksTaskFrequencyType>(ref this.frequencyField, value); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FrequencySpecified
		{
			get { return this.GetValueWithLock<bool>(this.frequencyFieldSpecified); }
			set { this.SetValueWithLock<bool>(ref this.frequencyFieldSpecified, value); }
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public DayOfWeek DayOfWeek
		{
			get { return this.GetValueWithLock<DayOfWeek>(this.dayOfWeekField); }
			set { this.SetValueWithLock<DayOfWeek>(ref this.dayOfWeekField, value); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DayOfWeekSpecified
		{
			get { return this.GetValueWithLock<bool>(this.dayOfWeekFieldSpecified); }
			set { this.SetValueWithLock<bool>(ref this.dayOfWeekFieldSpecified, value); }
		}

		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "dateTime")]
		public DateTime Time
		{
			get { return this.GetValueWithLock<DateTime>(this.timeField); }
			set { this.SetValueWithLock<DateTime>(ref this.timeField, value); }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeSpecified
		{
			get { return this.GetValueWithLock<bool>(this.timeFieldSpecified); }
			set { this.SetValueWithLock<bool>(ref this.timeFieldSpecified, value); }
		}

		public object Clone()
		{
			DataServiceMaintenanceTasksTaskSchedule clone = new DataServiceMaintenanceTasksTaskSchedule();
			clone.Frequency = this.Frequency;
			clone.FrequencySpecified = this.FrequencySpecified;
			clone.DayOfWeek = this.DayOfWeek;
			clone.DayOfWeekSpecified = this.DayOfWeekSpecified;
			clone.Time = this.Time;
			clone.TimeSpecified = this.TimeSpecified;

			return clone;
		}

		public static bool operator ==(DataServiceMaintenanceTasksTaskSchedule x, DataServiceMaintenanceTasksTaskSchedule y)
		{
			return XmlDataServiceHelper.Equal<DataServiceMaintenanceTasksTaskSchedule>(x, y);
		}

		public static bool operator !=(DataServiceMaintenanceTasksTaskSchedule x, DataServiceMaintenanceTasksTaskSchedule y)
		{
			return !(x == y);
		}

		public override bool Equals(object obj)
		{
			return XmlDataServiceHelper.Equals<DataServiceMaintenanceTasksTaskSchedule>(this, obj);
		}

		public override int GetHashCode()
		{
			return this.Frequency.GetHashCode() ^ this.DayOfWeek.GetHashCode() ^ this.Time.GetHashCode();
		}

		public bool Equals(DataServiceMaintenanceTasksTaskSchedule other)
		{
			if (Object.ReferenceEquals(other, null)) return false;

			if (this.Frequency != other.Frequency) return false;
			if (this.FrequencySpecified != other.FrequencySpecified) return false;
			if (this.DayOfWeek != other.DayOfWeek) return false;
			if (this.DayOfWeekSpecified != other.DayOfWeekSpecified) return false;
			if (this.Time != other.Time) return false;
			if (this.TimeSpecified != other.TimeSpecified) return false;

			return true;
		}
	}

	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class DataServiceMaintenanceTasksTaskAction : RwLock, ICloneable, IEquatable<DataServiceMaintenanceTasksTaskAction>
	{
		private DataServiceMaintenanceTasksTaskActionCategory categoryField;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public DataServiceMaintenanceTasksTaskActionCategory Category
		{
			get { return this.GetValueWithLock<DataServiceMaintenanceTasksTaskActionCategory>(this.categoryField); }
			set { this.SetValueWithLock<DataServiceMaintenanceTasksTaskActionCategory>(ref this.categoryField, value); }
		}

		public object Clone()
		{
			DataServiceMaintenanceTasksTaskAction clone = new DataServiceMaintenanceTasksTaskAction();
			clone.Category = this.Category;

			return clone;
		}

		public static bool operator ==(DataServiceMaintenanceTasksTaskAction x, DataServiceMaintenanceTasksTaskAction y)
		{
			return XmlDataServiceHelper.Equal<DataServiceMaintenanceTasksTaskAction>(x, y);
		}

		public static bool operator !=(DataServiceMaintenanceTasksTaskAction x, DataServiceMaintenanceTasksTaskAction y)
		{
			return !(x == y);
		}

		public override bool Equals(object obj)
		{
			return XmlDataServiceHelper.Equals<DataServiceMaintenanceTasksTaskAction>(this, obj);
		}

		public override int GetHashCode()
		{
			int hashCode = 0;
			if (!Object.ReferenceEquals(this.Category, null))
			{
				hashCode ^= this.Category.GetHashCode();
			}

			return hashCode;
		}

		public bool Equals(DataServiceMaintenanceTasksTaskAction other)
		{
			if (Object.ReferenceEquals(other, null)) return false;

			if (this.Category != other.Category) return false;

			return true;
		}
	}
	#endregion </VaultTask2>
}
