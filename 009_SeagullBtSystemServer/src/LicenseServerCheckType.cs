namespace Seagull.BtSystem.Server {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LicenseServerCheckType {
        
        private string addressField;
        
        private int portField;
        
        private bool checkResultField;

        private bool checkResultFieldSpecified;

        private int timeoutField;

        private int retriesField;

        private bool asyncCheckField;

        private bool asyncCheckFieldSpecified;

        private int checkReasonField;

        /// <remarks/>
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }

        /// <remarks/>
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }

        /// <remarks/>
        public bool CheckResult {
            get {
                return this.checkResultField;
            }
            set {
                this.checkResultField = value;
            }
        }

        /// <remarks/>
        public bool CheckResultSpecified {
            get {
                return this.checkResultFieldSpecified;
            }
            set {
                this.checkResultFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int Timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
            }
        }

        /// <remarks/>
        public int Retries {
            get {
                return this.retriesField;
            }
            set {
                this.retriesField = value;
            }
        }

        /// <remarks/>
        public bool AsyncCheck {
            get {
                return this.asyncCheckField;
            }
            set {
                this.asyncCheckField = value;
            }
        }

        /// <remarks/>
        public bool AsyncCheckSpecified {
            get {
                return this.asyncCheckFieldSpecified;
            }
            set {
                this.asyncCheckFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int CheckReason {
            get {
                return this.checkReasonField;
            }
            set {
                this.checkReasonField = value;
            }
        }
    }
}
