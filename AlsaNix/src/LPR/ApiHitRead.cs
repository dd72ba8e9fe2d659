namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiHitRead
    [Serializable()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiHitRead", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    [KnownType(typeof(ApiHitReadDetail))]
    public partial class ApiHitRead : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        private int accuracyField;
        
        private double latitudeField;
        
        private double longitudeField;
        
        private string plateNumberField;
        
        private System.DateTime readDateField;
        
        private string stateCodeField;
        
        private string streetAddressField;
        
        private string zoneNameField;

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
        public int accuracy {
            get {
                return this.accuracyField;
            }
            set {
                if ((this.accuracyField.Equals(value) != true)) {
                    this.accuracyField = value;
                    this.RaisePropertyChanged("accuracy");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public double latitude {
            get {
                return this.latitudeField;
            }
            set {
                if ((this.latitudeField.Equals(value) != true)) {
                    this.latitudeField = value;
                    this.RaisePropertyChanged("latitude");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public double longitude {
            get {
                return this.longitudeField;
            }
            set {
                if ((this.longitudeField.Equals(value) != true)) {
                    this.longitudeField = value;
                    this.RaisePropertyChanged("longitude");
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
        public System.DateTime readDate {
            get {
                return this.readDateField;
            }
            set {
                if ((this.readDateField.Equals(value) != true)) {
                    this.readDateField = value;
                    this.RaisePropertyChanged("readDate");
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
        public string streetAddress {
            get {
                return this.streetAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.streetAddressField, value) != true)) {
                    this.streetAddressField = value;
                    this.RaisePropertyChanged("streetAddress");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string zoneName {
            get {
                return this.zoneNameField;
            }
            set {
                if ((object.ReferenceEquals(this.zoneNameField, value) != true)) {
                    this.zoneNameField = value;
                    this.RaisePropertyChanged("zoneName");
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
