namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiSenSenRead
    [Serializable()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiSenSenRead", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    public partial class ApiSenSenRead : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        private string context_imageField;
        
        private System.DateTime dateField;
        
        private ApiSenSenGPSPoint enforcement_gpsField;
        
        private string guidField;
        
        private ApiSenSenGPSPoint plate_gpsField;
        
        private string plate_imageField;
        
        private string plate_numberField;
        
        private string plate_stateField;
        
        private string user_codeField;
        
        private string user_descField;
        
        private string vehicle_codeField;
        
        private string vehicle_descField;
        
        private string zone_descriptionField;
        
        private string zone_nameField;
        
        private ApiSenSenGPSPoint[] zone_polygonField;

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
        public string context_image {
            get {
                return this.context_imageField;
            }
            set {
                if ((object.ReferenceEquals(this.context_imageField, value) != true)) {
                    this.context_imageField = value;
                    this.RaisePropertyChanged("context_image");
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
        public ApiSenSenGPSPoint enforcement_gps {
            get {
                return this.enforcement_gpsField;
            }
            set {
                if ((object.ReferenceEquals(this.enforcement_gpsField, value) != true)) {
                    this.enforcement_gpsField = value;
                    this.RaisePropertyChanged("enforcement_gps");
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
        public ApiSenSenGPSPoint plate_gps {
            get {
                return this.plate_gpsField;
            }
            set {
                if ((object.ReferenceEquals(this.plate_gpsField, value) != true)) {
                    this.plate_gpsField = value;
                    this.RaisePropertyChanged("plate_gps");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string plate_image {
            get {
                return this.plate_imageField;
            }
            set {
                if ((object.ReferenceEquals(this.plate_imageField, value) != true)) {
                    this.plate_imageField = value;
                    this.RaisePropertyChanged("plate_image");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string plate_number {
            get {
                return this.plate_numberField;
            }
            set {
                if ((object.ReferenceEquals(this.plate_numberField, value) != true)) {
                    this.plate_numberField = value;
                    this.RaisePropertyChanged("plate_number");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string plate_state {
            get {
                return this.plate_stateField;
            }
            set {
                if ((object.ReferenceEquals(this.plate_stateField, value) != true)) {
                    this.plate_stateField = value;
                    this.RaisePropertyChanged("plate_state");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string user_code {
            get {
                return this.user_codeField;
            }
            set {
                if ((object.ReferenceEquals(this.user_codeField, value) != true)) {
                    this.user_codeField = value;
                    this.RaisePropertyChanged("user_code");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string user_desc {
            get {
                return this.user_descField;
            }
            set {
                if ((object.ReferenceEquals(this.user_descField, value) != true)) {
                    this.user_descField = value;
                    this.RaisePropertyChanged("user_desc");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string vehicle_code {
            get {
                return this.vehicle_codeField;
            }
            set {
                if ((object.ReferenceEquals(this.vehicle_codeField, value) != true)) {
                    this.vehicle_codeField = value;
                    this.RaisePropertyChanged("vehicle_code");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string vehicle_desc {
            get {
                return this.vehicle_descField;
            }
            set {
                if ((object.ReferenceEquals(this.vehicle_descField, value) != true)) {
                    this.vehicle_descField = value;
                    this.RaisePropertyChanged("vehicle_desc");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string zone_description {
            get {
                return this.zone_descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.zone_descriptionField, value) != true)) {
                    this.zone_descriptionField = value;
                    this.RaisePropertyChanged("zone_description");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string zone_name {
            get {
                return this.zone_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.zone_nameField, value) != true)) {
                    this.zone_nameField = value;
                    this.RaisePropertyChanged("zone_name");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public ApiSenSenGPSPoint[] zone_polygon {
            get {
                return this.zone_polygonField;
            }
            set {
                if ((object.ReferenceEquals(this.zone_polygonField, value) != true)) {
                    this.zone_polygonField = value;
                    this.RaisePropertyChanged("zone_polygon");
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
