namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiVehicleItem
    [Serializable]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiVehicleItem", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    public partial struct ApiVehicleItem : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        private System.DateTime activeDateField;
        
        private System.DateTime expiryDateField;
        
        private bool isPassField;
        
        private bool isPermitField;
        
        private bool isWarningField;
        
        private bool isWarnPermField;
        
        private string permitNumberField;
        
        private string plateNumberField;
        
        private string stateCodeField;
        
        private string zoneCodeField;

        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMember(IsRequired=true)]
        public System.DateTime activeDate {
            get {
                return this.activeDateField;
            }
            set {
                if ((this.activeDateField.Equals(value) != true)) {
                    this.activeDateField = value;
                    this.RaisePropertyChanged("activeDate");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public System.DateTime expiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                if ((this.expiryDateField.Equals(value) != true)) {
                    this.expiryDateField = value;
                    this.RaisePropertyChanged("expiryDate");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool isPass {
            get {
                return this.isPassField;
            }
            set {
                if ((this.isPassField.Equals(value) != true)) {
                    this.isPassField = value;
                    this.RaisePropertyChanged("isPass");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool isPermit {
            get {
                return this.isPermitField;
            }
            set {
                if ((this.isPermitField.Equals(value) != true)) {
                    this.isPermitField = value;
                    this.RaisePropertyChanged("isPermit");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool isWarning {
            get {
                return this.isWarningField;
            }
            set {
                if ((this.isWarningField.Equals(value) != true)) {
                    this.isWarningField = value;
                    this.RaisePropertyChanged("isWarning");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public bool isWarnPerm {
            get {
                return this.isWarnPermField;
            }
            set {
                if ((this.isWarnPermField.Equals(value) != true)) {
                    this.isWarnPermField = value;
                    this.RaisePropertyChanged("isWarnPerm");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string permitNumber {
            get {
                return this.permitNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.permitNumberField, value) != true)) {
                    this.permitNumberField = value;
                    this.RaisePropertyChanged("permitNumber");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string plateNumber {
            get {
                return this.plateNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.plateNumberField, value) != true)) {
                    this.plateNumberField = value;
                    this.RaisePropertyChanged("plateNumber");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string stateCode {
            get {
                return this.stateCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.stateCodeField, value) != true)) {
                    this.stateCodeField = value;
                    this.RaisePropertyChanged("stateCode");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string zoneCode {
            get {
                return this.zoneCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.zoneCodeField, value) != true)) {
                    this.zoneCodeField = value;
                    this.RaisePropertyChanged("zoneCode");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
