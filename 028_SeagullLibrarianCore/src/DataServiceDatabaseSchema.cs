namespace Seagull.Librarian.Core {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DataServiceDatabase : RwLock, System.ICloneable, System.IEquatable<DataServiceDatabase>, IDifferable<DataServiceDatabase> {
        private DataServiceDatabaseConnectionString connectionStringField;

        private bool saveRequestedPreviewsField;

        private bool saveRequestedPreviewsFieldSpecified = true;

        private DataServiceDatabaseCache cacheField;

        private MessagesType messagesField;

        private string versionField = string.Empty;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DataServiceDatabaseConnectionString ConnectionString {
            get {
                return this.GetValueWithLock<DataServiceDatabaseConnectionString>(this.connectionStringField);
            }
            set {
                this.SetValueWithLock<DataServiceDatabaseConnectionString>(ref this.connectionStringField, value);
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SaveRequestedPreviews {
            get {
                return this.GetValueWithLock<bool>(this.saveRequestedPreviewsField);
            }
            set {
                this.SetValueWithLock<bool>(ref this.saveRequestedPreviewsField, value);
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaveRequestedPreviewsSpecified {
            get {
                return this.GetValueWithLock<bool>(this.saveRequestedPreviewsFieldSpecified);
            }
            set {
                this.SetValueWithLock<bool>(ref this.saveRequestedPreviewsFieldSpecified, value);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public DataServiceDatabaseCache Cache {
            get {
                return this.GetValueWithLock<DataServiceDatabaseCache>(this.cacheField);
            }
            set {
                this.SetValueWithLock<DataServiceDatabaseCache>(ref this.cacheField, value);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MessagesType Messages {
            get {
                return this.GetValueWithLock<MessagesType>(this.messagesField);
            }
            set {
                this.SetValueWithLock<MessagesType>(ref this.messagesField, value);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Version {
            get {
                return this.GetValueWithLock<string>(this.versionField);
            }
            set {
                this.SetValueWithLock<string>(ref this.versionField, value);
            }
        }

        
        public void Update(DataServiceDatabase src) {
            if (src != null) {
                if (this.ConnectionString != null) {
                    this.ConnectionString.Update(src.ConnectionString);
                }
                else {
                    this.ConnectionString = src.ConnectionString;
                }
                if (src.SaveRequestedPreviewsSpecified) {
                    this.SaveRequestedPreviews = src.SaveRequestedPreviews;
                    this.SaveRequestedPreviewsSpecified = src.SaveRequestedPreviewsSpecified;
                }
                if (this.Messages != null) {
                    this.Messages.Update(src.Messages);
                }
                else {
                    this.Messages = src.Messages;
                }
                if (this.Cache != null) {
                    this.Cache.Update(src.Cache);
                }
                else {
                    this.Cache = src.Cache;
                }
            }
        }
        
        public void Diff(DataServiceDatabase other) {
            if (other != null) {
                if (this.ConnectionString == other.ConnectionString) {
                    this.ConnectionString = null;
                }
                XmlDataServiceHelper.Diff<bool>(ref this.saveRequestedPreviewsFieldSpecified, other.SaveRequestedPreviewsSpecified, this.SaveRequestedPreviews, other.SaveRequestedPreviews);
                XmlDataServiceHelper.Diff<MessagesType>(ref this.messagesField, other.Messages);
                XmlDataServiceHelper.Diff<DataServiceDatabaseCache>(ref this.cacheField, other.Cache);
            }
        }
        
        public object Clone() {
            DataServiceDatabase cpy = new DataServiceDatabase();
            if (this.ConnectionString != null) {
                cpy.ConnectionString = ((DataServiceDatabaseConnectionString)(this.ConnectionString.Clone()));
            }
            cpy.SaveRequestedPreviews = this.SaveRequestedPreviews;
            cpy.SaveRequestedPreviewsSpecified = this.SaveRequestedPreviewsSpecified;
            if (this.Messages != null) {
                cpy.Messages = ((MessagesType)(this.Messages.Clone()));
            }
            if (this.Cache != null) {
                cpy.Cache = ((DataServiceDatabaseCache)(this.Cache.Clone()));
            }
            cpy.Version = this.Version;
            return cpy;
        }
        
        public static bool operator ==(DataServiceDatabase x, DataServiceDatabase y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(DataServiceDatabase x, DataServiceDatabase y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            int hash = System.Convert.ToInt32(this.SaveRequestedPreviews);
            if (!object.ReferenceEquals(this.ConnectionString, null)) {
                hash = (hash ^ this.ConnectionString.GetHashCode());
            }
            if (!object.ReferenceEquals(this.Messages, null)) {
                hash = (hash ^ this.Messages.GetHashCode());
            }
            if (!object.ReferenceEquals(this.Cache, null)) {
                hash = (hash ^ this.Cache.GetHashCode());
            }
            return hash;
        }
        
        public bool Equals(DataServiceDatabase other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.ConnectionString == other.ConnectionString) && (
                this.SaveRequestedPreviewsSpecified == other.SaveRequestedPreviewsSpecified) && (
                this.SaveRequestedPreviews == other.SaveRequestedPreviews) && (
                this.Messages == other.Messages) && (
                this.Cache == other.Cache);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DataServiceDatabaseCache : System.ICloneable, System.IEquatable<DataServiceDatabaseCache>, IDifferable<DataServiceDatabaseCache> {
        private bool enableField = true;

        private readonly System.Threading.ReaderWriterLock m_lock = new System.Threading.ReaderWriterLock();
        
        public System.Threading.ReaderWriterLock Lock {
            get {
                return this.m_lock;
            }
        }
        
        protected T GetValueWithLock<T>(T var) {
            this.m_lock.AcquireReaderLock(-1);
            T result = var;
            this.m_lock.ReleaseReaderLock();
            return result;
        }
        
        protected void SetValueWithLock<T>(ref T var, T value) {
            this.m_lock.AcquireWriterLock(-1);
            try {
                var = value;
            }
            finally {
                this.m_lock.ReleaseWriterLock();
            }
        }

        private int stopIfFreeDiskSpaceLessThanField;

        private bool stopIfFreeDiskSpaceLessThanFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StopIfFreeDiskSpaceLessThan {
            get {
                return this.GetValueWithLock<int>(this.stopIfFreeDiskSpaceLessThanField);
            }
            set {
                this.SetValueWithLock<int>(ref this.stopIfFreeDiskSpaceLessThanField, value);
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StopIfFreeDiskSpaceLessThanSpecified {
            get {
                return this.GetValueWithLock<bool>(this.stopIfFreeDiskSpaceLessThanFieldSpecified);
            }
            set {
                this.SetValueWithLock<bool>(ref this.stopIfFreeDiskSpaceLessThanFieldSpecified, value);
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public bool Enable {
            get {
                return this.GetValueWithLock<bool>(this.enableField);
            }
            set {
                this.SetValueWithLock<bool>(ref this.enableField, value);
            }
        }
        
        public void Update(DataServiceDatabaseCache src) {
            if (src != null) {
                if (src.StopIfFreeDiskSpaceLessThanSpecified) {
                    this.StopIfFreeDiskSpaceLessThan = src.StopIfFreeDiskSpaceLessThan;
                    this.StopIfFreeDiskSpaceLessThanSpecified = src.StopIfFreeDiskSpaceLessThanSpecified;
                }
                this.Enable = src.Enable;
            }
        }
        
        public void Diff(DataServiceDatabaseCache other) {
            if (other != null) {
                XmlDataServiceHelper.Diff<int>(ref this.stopIfFreeDiskSpaceLessThanFieldSpecified, other.StopIfFreeDiskSpaceLessThanSpecified, this.StopIfFreeDiskSpaceLessThan, other.StopIfFreeDiskSpaceLessThan);
            }
        }
        
        public object Clone() {
            DataServiceDatabaseCache cpy = new DataServiceDatabaseCache();
            cpy.StopIfFreeDiskSpaceLessThan = this.StopIfFreeDiskSpaceLessThan;
            cpy.StopIfFreeDiskSpaceLessThanSpecified = this.StopIfFreeDiskSpaceLessThanSpecified;
            cpy.Enable = this.Enable;
            return cpy;
        }
        
        public static bool operator ==(DataServiceDatabaseCache x, DataServiceDatabaseCache y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(DataServiceDatabaseCache x, DataServiceDatabaseCache y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            return this.StopIfFreeDiskSpaceLessThan;
        }
        
        public bool Equals(DataServiceDatabaseCache other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.StopIfFreeDiskSpaceLessThanSpecified == other.StopIfFreeDiskSpaceLessThanSpecified) && (
                this.StopIfFreeDiskSpaceLessThan == other.StopIfFreeDiskSpaceLessThan) && (
                this.Enable == other.Enable);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DataServiceDatabaseConnectionString : RwLock, System.ICloneable, System.IEquatable<DataServiceDatabaseConnectionString>, IDifferable<DataServiceDatabaseConnectionString> {
        private string valueField;

        private DataServiceDatabaseConnectionStringEncryptedData encryptedDataField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Value {
            get {
                return this.GetValueWithLock<string>(this.valueField);
            }
            set {
                this.SetValueWithLock<string>(ref this.valueField, value);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DataServiceDatabaseConnectionStringEncryptedData EncryptedData {
            get {
                return this.GetValueWithLock<DataServiceDatabaseConnectionStringEncryptedData>(this.encryptedDataField);
            }
            set {
                this.SetValueWithLock<DataServiceDatabaseConnectionStringEncryptedData>(ref this.encryptedDataField, value);
            }
        }
        
        public void Update(DataServiceDatabaseConnectionString src) {
            if ((src != null) 
                        && (src.Value != null)) {
                this.Value = src.Value;
            }
        }
        
        public void Diff(DataServiceDatabaseConnectionString other) {
            if ((other != null) 
                        && (this.Value == other.Value)) {
                this.Value = null;
            }
        }
        
        public object Clone() {
            DataServiceDatabaseConnectionString cpy = new DataServiceDatabaseConnectionString();
            cpy.Value = this.Value;
            if (this.EncryptedData != null) {
                cpy.EncryptedData = ((DataServiceDatabaseConnectionStringEncryptedData)(this.EncryptedData.Clone()));
            }
            return cpy;
        }
        
        public static bool operator ==(DataServiceDatabaseConnectionString x, DataServiceDatabaseConnectionString y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(DataServiceDatabaseConnectionString x, DataServiceDatabaseConnectionString y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            int hash = 0;
            if (!object.ReferenceEquals(this.Value, null)) {
                hash = (hash ^ this.Value.GetHashCode());
            }
            if (!object.ReferenceEquals(this.EncryptedData, null)) {
                hash = (hash ^ this.EncryptedData.GetHashCode());
            }
            return hash;
        }
        
        public bool Equals(DataServiceDatabaseConnectionString other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.Value == other.Value) && (
                this.EncryptedData == other.EncryptedData);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.w3.org/2001/04/xmlenc#")]
    public class DataServiceDatabaseConnectionStringEncryptedData : RwLock, System.ICloneable, System.IEquatable<DataServiceDatabaseConnectionStringEncryptedData> {
        private DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod encryptionMethodField;

        private DataServiceDatabaseConnectionStringEncryptedDataCipherData cipherDataField;

        private string typeField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod EncryptionMethod {
            get {
                return this.GetValueWithLock<DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod>(this.encryptionMethodField);
            }
            set {
                this.SetValueWithLock<DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod>(ref this.encryptionMethodField, value);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DataServiceDatabaseConnectionStringEncryptedDataCipherData CipherData {
            get {
                return this.GetValueWithLock<DataServiceDatabaseConnectionStringEncryptedDataCipherData>(this.cipherDataField);
            }
            set {
                this.SetValueWithLock<DataServiceDatabaseConnectionStringEncryptedDataCipherData>(ref this.cipherDataField, value);
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.GetValueWithLock<string>(this.typeField);
            }
            set {
                this.SetValueWithLock<string>(ref this.typeField, value);
            }
        }
        
        public object Clone() {
            DataServiceDatabaseConnectionStringEncryptedData cpy = new DataServiceDatabaseConnectionStringEncryptedData();
            if (this.EncryptionMethod != null) {
                cpy.EncryptionMethod = ((DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod)(this.EncryptionMethod.Clone()));
            }
            if (this.CipherData != null) {
                cpy.CipherData = ((DataServiceDatabaseConnectionStringEncryptedDataCipherData)(this.CipherData.Clone()));
            }
            cpy.Type = this.Type;
            return cpy;
        }
        
        public static bool operator ==(DataServiceDatabaseConnectionStringEncryptedData x, DataServiceDatabaseConnectionStringEncryptedData y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(DataServiceDatabaseConnectionStringEncryptedData x, DataServiceDatabaseConnectionStringEncryptedData y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            int hash = 0;
            if (!object.ReferenceEquals(this.EncryptionMethod, null)) {
                hash = (hash ^ this.EncryptionMethod.GetHashCode());
            }
            if (!object.ReferenceEquals(this.CipherData, null)) {
                hash = (hash ^ this.CipherData.GetHashCode());
            }
            if (!object.ReferenceEquals(this.Type, null)) {
                hash = (hash ^ this.Type.GetHashCode());
            }
            return hash;
        }
        
        public bool Equals(DataServiceDatabaseConnectionStringEncryptedData other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.EncryptionMethod == other.EncryptionMethod) && (
                this.CipherData == other.CipherData) && (
                this.Type == other.Type);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DataServiceDatabaseConnectionStringEncryptedDataCipherData : RwLock, System.ICloneable, System.IEquatable<DataServiceDatabaseConnectionStringEncryptedDataCipherData> {
        private string cipherValueField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CipherValue {
            get {
                return this.GetValueWithLock<string>(this.cipherValueField);
            }
            set {
                this.SetValueWithLock<string>(ref this.cipherValueField, value);
            }
        }
        
        public object Clone() {
            DataServiceDatabaseConnectionStringEncryptedDataCipherData cpy = new DataServiceDatabaseConnectionStringEncryptedDataCipherData();
            cpy.CipherValue = this.CipherValue;
            return cpy;
        }
        
        public static bool operator ==(DataServiceDatabaseConnectionStringEncryptedDataCipherData x, DataServiceDatabaseConnectionStringEncryptedDataCipherData y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(DataServiceDatabaseConnectionStringEncryptedDataCipherData x, DataServiceDatabaseConnectionStringEncryptedDataCipherData y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            int hash = 0;
            if (!object.ReferenceEquals(this.CipherValue, null)) {
                hash = (hash ^ this.CipherValue.GetHashCode());
            }
            return hash;
        }
        
        public bool Equals(DataServiceDatabaseConnectionStringEncryptedDataCipherData other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.CipherValue == other.CipherValue);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod : RwLock, System.ICloneable, System.IEquatable<DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod> {
        private string algorithmField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Algorithm {
            get {
                return this.GetValueWithLock<string>(this.algorithmField);
            }
            set {
                this.SetValueWithLock<string>(ref this.algorithmField, value);
            }
        }
        
        public object Clone() {
            DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod cpy = new DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod();
            cpy.Algorithm = this.Algorithm;
            return cpy;
        }
        
        public static bool operator ==(DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod x, DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod x, DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            int hash = 0;
            if (!object.ReferenceEquals(this.Algorithm, null)) {
                hash = (hash ^ this.Algorithm.GetHashCode());
            }
            return hash;
        }
        
        public bool Equals(DataServiceDatabaseConnectionStringEncryptedDataEncryptionMethod other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.Algorithm == other.Algorithm);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MessageType : RwLock, System.ICloneable, System.IEquatable<MessageType>, IDifferable<MessageType> {
        private System.Diagnostics.TraceLevel levelField;

        private bool levelFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Diagnostics.TraceLevel Level {
            get {
                return this.GetValueWithLock<System.Diagnostics.TraceLevel>(this.levelField);
            }
            set {
                this.SetValueWithLock<System.Diagnostics.TraceLevel>(ref this.levelField, value);
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LevelSpecified {
            get {
                return this.GetValueWithLock<bool>(this.levelFieldSpecified);
            }
            set {
                this.SetValueWithLock<bool>(ref this.levelFieldSpecified, value);
            }
        }
        
        public void Update(MessageType src) {
            if ((src != null) 
                        && src.LevelSpecified) {
                this.Level = src.Level;
                this.LevelSpecified = src.LevelSpecified;
            }
        }
        
        public void Diff(MessageType other) {
            if (other != null) {
                XmlDataServiceHelper.Diff<System.Diagnostics.TraceLevel>(ref this.levelFieldSpecified, other.LevelSpecified, this.Level, other.Level);
            }
        }
        
        public object Clone() {
            MessageType cpy = new MessageType();
            cpy.Level = this.Level;
            cpy.LevelSpecified = this.LevelSpecified;
            return cpy;
        }
        
        public static bool operator ==(MessageType x, MessageType y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(MessageType x, MessageType y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            return ((int)(this.Level));
        }
        
        public bool Equals(MessageType other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.LevelSpecified == other.LevelSpecified) && (
                this.Level == other.Level);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MessagesType : RwLock, System.ICloneable, System.IEquatable<MessagesType>, IDifferable<MessagesType> {
        private MessageType eventLogMessageField;

        private MessageType dbMessageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MessageType EventLogMessage {
            get {
                return this.GetValueWithLock<MessageType>(this.eventLogMessageField);
            }
            set {
                this.SetValueWithLock<MessageType>(ref this.eventLogMessageField, value);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MessageType DbMessage {
            get {
                return this.GetValueWithLock<MessageType>(this.dbMessageField);
            }
            set {
                this.SetValueWithLock<MessageType>(ref this.dbMessageField, value);
            }
        }
        
        public void Update(MessagesType src) {
            if (src != null) {
                if (this.EventLogMessage != null) {
                    this.EventLogMessage.Update(src.EventLogMessage);
                }
                else {
                    this.EventLogMessage = src.EventLogMessage;
                }
                if (this.DbMessage != null) {
                    this.DbMessage.Update(src.DbMessage);
                }
                else {
                    this.DbMessage = src.DbMessage;
                }
            }
        }
        
        public void Diff(MessagesType other) {
            if (other != null) {
                XmlDataServiceHelper.Diff<MessageType>(ref this.eventLogMessageField, other.EventLogMessage);
                XmlDataServiceHelper.Diff<MessageType>(ref this.dbMessageField, other.DbMessage);
            }
        }
        
        public object Clone() {
            MessagesType cpy = new MessagesType();
            if (this.EventLogMessage != null) {
                cpy.EventLogMessage = ((MessageType)(this.EventLogMessage.Clone()));
            }
            if (this.DbMessage != null) {
                cpy.DbMessage = ((MessageType)(this.DbMessage.Clone()));
            }
            return cpy;
        }
        
        public static bool operator ==(MessagesType x, MessagesType y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(MessagesType x, MessagesType y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            int hash = 0;
            if (!object.ReferenceEquals(this.EventLogMessage, null)) {
                hash = (hash ^ this.EventLogMessage.GetHashCode());
            }
            if (!object.ReferenceEquals(this.DbMessage, null)) {
                hash = (hash ^ this.DbMessage.GetHashCode());
            }
            return hash;
        }
        
        public bool Equals(MessagesType other) {
            return (object.ReferenceEquals(other, null) == false) && (
                this.EventLogMessage == other.EventLogMessage) && (
                this.DbMessage == other.DbMessage);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DataServiceMaintenance : RwLock, System.ICloneable, System.IEquatable<DataServiceMaintenance>, IDifferable<DataServiceMaintenance> {
        private DataServiceMaintenanceTasksTask[] tasksField;

        private bool enableField;

        private bool enableFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enable {
            get {
                return this.GetValueWithLock<bool>(this.enableField);
            }
            set {
                this.SetValueWithLock<bool>(ref this.enableField, value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableSpecified {
            get {
                return this.GetValueWithLock<bool>(this.enableFieldSpecified);
            }
            set {
                this.SetValueWithLock<bool>(ref this.enableFieldSpecified, value);
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Task", typeof(DataServiceMaintenanceTasksTask), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public DataServiceMaintenanceTasksTask[] Tasks {
            get {
                return this.GetValueWithLock<DataServiceMaintenanceTasksTask[]>(this.tasksField);
            }
            set {
                this.SetValueWithLock<DataServiceMaintenanceTasksTask[]>(ref this.tasksField, value);
            }
        }
        
        public void Update(DataServiceMaintenance src) {
            if (src != null) {
                if (src.EnableSpecified) {
                    this.Enable = src.Enable;
                    this.EnableSpecified = src.EnableSpecified;
                }
                this.Tasks = src.Tasks;
            }
        }
        
        public void Diff(DataServiceMaintenance other) {
            if (other != null) {
                XmlDataServiceHelper.Diff<bool>(ref this.enableFieldSpecified, other.EnableSpecified, this.Enable, other.Enable);
            }
        }
        
        public object Clone() {
            DataServiceMaintenance cpy = new DataServiceMaintenance();
            cpy.Enable = this.Enable;
            cpy.EnableSpecified = this.EnableSpecified;
            if (this.Tasks != null) {
                cpy.Tasks = new DataServiceMaintenanceTasksTask[this.Tasks.Length];
                for (int index = 0; (index < this.Tasks.Length); index = (index + 1)) {
                    if (this.Tasks[index] != null) {
                        cpy.Tasks[index] = ((DataServiceMaintenanceTasksTask)(this.Tasks[index].Clone()));
                    }
                    else {
                        cpy.Tasks[index] = null;
                    }
                }
            }
            return cpy;
        }
        
        public static bool operator ==(DataServiceMaintenance x, DataServiceMaintenance y) {
            return XmlDataServiceHelper.Equal(x, y);
        }
        
        public static bool operator !=(DataServiceMaintenance x, DataServiceMaintenance y) {
            return !(x == y);
        }
        
        public override bool Equals(object obj) {
            return XmlDataServiceHelper.Equals(this, obj);
        }
        
        public override int GetHashCode() {
            int hash = (System.Convert.ToInt32(this.EnableSpecified) ^ System.Convert.ToInt32(this.Enable));
            if (!object.ReferenceEquals(this.Tasks, null)) {
                for (int index = 0; (index < this.Tasks.Length); index = (index + 1)) {
                    if (!object.ReferenceEquals(this.Tasks[index], null)) {
                        hash = (hash ^ this.Tasks[index].GetHashCode());
                    }
                }
            }
            return hash;
        }
        
        public bool Equals(DataServiceMaintenance other) {
            if (object.ReferenceEquals(other, null) || (
                this.EnableSpecified != other.EnableSpecified) || (
                this.Enable != other.Enable)) {
                return false;
            }
            if (this.Tasks == other.Tasks) {
                return true;
            }
            else if ((this.Tasks != null) 
                        && ((other.Tasks != null) 
                        && (this.Tasks.Length == other.Tasks.Length))) {
                for (int index = 0; (index < this.Tasks.Length); index = (index + 1)) {
                    if (this.Tasks[index] != other.Tasks[index]) {
                        return false;
                    }
                }
            }
            else {
                return false;
            }
            return true;
        }
    }
}
