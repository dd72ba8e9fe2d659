namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiHitItem
    [Serializable()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiHitItem", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    [KnownType(typeof(ApiHitItemDetail))]
    public partial class ApiHitItem : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        private string custom1Field;
        
        private string custom2Field;
        
        private System.DateTime hitDateField;
        
        private string hitTypeField;
        
        private ApiHitRead[] readsField;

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
        public string custom1 {
            get {
                return this.custom1Field;
            }
            set {
                if ((object.ReferenceEquals(this.custom1Field, value) != true)) {
                    this.custom1Field = value;
                    this.RaisePropertyChanged("custom1");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string custom2 {
            get {
                return this.custom2Field;
            }
            set {
                if ((object.ReferenceEquals(this.custom2Field, value) != true)) {
                    this.custom2Field = value;
                    this.RaisePropertyChanged("custom2");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public System.DateTime hitDate {
            get {
                return this.hitDateField;
            }
            set {
                if ((this.hitDateField.Equals(value) != true)) {
                    this.hitDateField = value;
                    this.RaisePropertyChanged("hitDate");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string hitType {
            get {
                return this.hitTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.hitTypeField, value) != true)) {
                    this.hitTypeField = value;
                    this.RaisePropertyChanged("hitType");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public ApiHitRead[] reads {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
