namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiOccupancyDetail
    [Serializable()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiOccupancyDetail", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    public partial class ApiOccupancyDetail : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private int capacityField;
        
        private int vehilcesField;
        
        private int violationsField;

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
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public int capacity {
            get {
                return this.capacityField;
            }
            set {
                if ((this.capacityField.Equals(value) != true)) {
                    this.capacityField = value;
                    this.RaisePropertyChanged("capacity");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public int vehicles {
            get {
                return this.vehilcesField;
            }
            set {
                if ((this.vehilcesField.Equals(value) != true)) {
                    this.vehilcesField = value;
                    this.RaisePropertyChanged("vehicles");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public int violations {
            get {
                return this.violationsField;
            }
            set {
                if ((this.violationsField.Equals(value) != true)) {
                    this.violationsField = value;
                    this.RaisePropertyChanged("violations");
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
