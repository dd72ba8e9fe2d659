namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiHitReadDetail
    [Serializable()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiHitReadDetail", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    public partial class ApiHitReadDetail : ApiHitRead {
        
        private string GuidField;
        
        private string vehiclenameField;
        
        private string usernameField;
        
        [DataMember(IsRequired=true)]
        public string Guid {
            get {
                return this.GuidField;
            }
            set {
                if ((object.ReferenceEquals(this.GuidField, value) != true)) {
                    this.GuidField = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string vehiclename {
            get {
                return this.vehiclenameField;
            }
            set {
                if ((object.ReferenceEquals(this.vehiclenameField, value) != true)) {
                    this.vehiclenameField = value;
                    this.RaisePropertyChanged("vehiclename");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                if ((object.ReferenceEquals(this.usernameField, value) != true)) {
                    this.usernameField = value;
                    this.RaisePropertyChanged("username");
                }
            }
        }
    }
}
