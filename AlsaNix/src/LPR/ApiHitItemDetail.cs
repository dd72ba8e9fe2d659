namespace AlsaNix.LPR
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;

    #pragma warning disable


    /// ApiHitItemDetail
    [Serializable()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Name="ApiHitItemDetail", Namespace="http://schemas.datacontract.org/2004/07/LORLENO_Client_API.DataTypes")]
    public partial class ApiHitItemDetail : ApiHitItem {
        
        private string guidField;
        
        private string reject_reasonField;
        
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
    }
}
