namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiSenSenHit
    [Serializable()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiSenSenHit", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    public partial class ApiSenSenHit : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        private string accept_reasonField;
        
        private System.DateTime dateField;
        
        private string guidField;
        
        private string hit_typeField;
        
        private string permit_numberField;
        
        private ApiSenSenRead[] readsField;
        
        private string reject_reasonField;
        
        private string suggested_violation_codeField;
        
        private string user_actionField;

        [System.ComponentModel.Browsable(false)]
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public string accept_reason {
            get {
                return this.accept_reasonField;
            }
            set {
                if ((object.ReferenceEquals(this.accept_reasonField, value) != true)) {
                    this.accept_reasonField = value;
                    this.RaisePropertyChanged("accept_reason");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public System.DateTime date {
            get {
                return this.dateField;
            }
            set {
                if ((this.dateField.Equals(value) != true)) {
                    this.dateField = value;
                    this.RaisePropertyChanged("date");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string guid {
            get {
                return this.guidField;
            }
            set {
                if ((object.ReferenceEquals(this.guidField, value) != true)) {
                    this.guidField = value;
                    this.RaisePropertyChanged("guid");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string hit_type {
            get {
                return this.hit_typeField;
            }
            set {
                if ((object.ReferenceEquals(this.hit_typeField, value) != true)) {
                    this.hit_typeField = value;
                    this.RaisePropertyChanged("hit_type");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string permit_number {
            get {
                return this.permit_numberField;
            }
            set {
                if ((object.ReferenceEquals(this.permit_numberField, value) != true)) {
                    this.permit_numberField = value;
                    this.RaisePropertyChanged("permit_number");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public ApiSenSenRead[] reads {
            get {
                return this.readsField;
            }
            set {
                if ((object.ReferenceEquals(this.readsField, value) != true)) {
                    this.readsField = value;
                    this.RaisePropertyChanged("reads");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string reject_reason {
            get {
                return this.reject_reasonField;
            }
            set {
                if ((object.ReferenceEquals(this.reject_reasonField, value) != true)) {
                    this.reject_reasonField = value;
                    this.RaisePropertyChanged("reject_reason");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string suggested_violation_code {
            get {
                return this.suggested_violation_codeField;
            }
            set {
                if ((object.ReferenceEquals(this.suggested_violation_codeField, value) != true)) {
                    this.suggested_violation_codeField = value;
                    this.RaisePropertyChanged("suggested_violation_code");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string user_action {
            get {
                return this.user_actionField;
            }
            set {
                if ((object.ReferenceEquals(this.user_actionField, value) != true)) {
                    this.user_actionField = value;
                    this.RaisePropertyChanged("user_action");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
