/*
 * Declares a WCF service contract whose operations are each exposed over HTTP GET with JSON
 * responses when the service is hosted with a web HTTP binding and behavior. No operation takes a
 * request body, and the few parameters arrive in the query string. Return types range from plain
 * counts and flags to nullable timestamps and arrays of data objects, all serialized as JSON.
 */
namespace AlsaNix.WebService {
    /// <summary>
    /// The namespace qualifies the contract's message and schema names, so changing it changes the
    /// contract identity that clients bind to.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://vendor.example/schemas/lprsync_ws")]
    public interface ILPRSync {
        
        /// <summary>
        /// Operations here set no UriTemplate, so WCF maps each one to a path equal to its method
        /// name, for example GET .../Status.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        bool Status();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        AlsaNix.Data.LPRFileInfo[] GetFileStatuses();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        int GetNumReads();
        
        /// <summary>
        /// The nullable return lets a missing value travel as JSON null instead of a default
        /// DateTime.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        System.Nullable<System.DateTime> GetLastRead();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        int GetNumHits();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        System.Nullable<System.DateTime> GetLastHit();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        System.Nullable<System.DateTime> GetLastFullSync();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        System.Nullable<System.DateTime> GetLastSync();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        bool ForceFullSync();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        string[] GetLogFileListing();
        
        /// <summary>
        /// With no UriTemplate, filename binds from the query string by name, as in
        /// GetLogFileContent?filename=name.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        string GetLogFileContent(string filename);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        AlsaNix.Data.Setting[] GetSettings();
        
        /// <summary>
        /// Both parameters bind from the query string, as in UpdateSetting?setting=a&amp;value=b,
        /// and the bool result is sent as JSON true or false.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.Web.WebGet(ResponseFormat=System.ServiceModel.Web.WebMessageFormat.Json)]
        bool UpdateSetting(string setting, string value);
    }
}
