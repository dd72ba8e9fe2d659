namespace AlsaNix.LPR {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LPR.ILPR")]
    public interface ILPR {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetVersion", ReplyAction="http://tempuri.org/ILPR/GetVersionResponse")]
        int GetVersion(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetVersion", ReplyAction="http://tempuri.org/ILPR/GetVersionResponse")]
        System.Threading.Tasks.Task<int> GetVersionAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/InitializeAPI", ReplyAction="http://tempuri.org/ILPR/InitializeAPIResponse")]
        AlsaNix.LPR.ApiVehicleItem[] InitializeAPI(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/InitializeAPI", ReplyAction="http://tempuri.org/ILPR/InitializeAPIResponse")]
        System.Threading.Tasks.Task<AlsaNix.LPR.ApiVehicleItem[]> InitializeAPIAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetData", ReplyAction="http://tempuri.org/ILPR/GetDataResponse")]
        AlsaNix.LPR.ApiVehicleItem[] GetData(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetData", ReplyAction="http://tempuri.org/ILPR/GetDataResponse")]
        System.Threading.Tasks.Task<AlsaNix.LPR.ApiVehicleItem[]> GetDataAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateHit", ReplyAction="http://tempuri.org/ILPR/CreateHitResponse")]
        int CreateHit(string apiKey, string badgeNumber, System.DateTime hitDate, string type, string custom1, string custom2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateHit", ReplyAction="http://tempuri.org/ILPR/CreateHitResponse")]
        System.Threading.Tasks.Task<int> CreateHitAsync(string apiKey, string badgeNumber, System.DateTime hitDate, string type, string custom1, string custom2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateRead", ReplyAction="http://tempuri.org/ILPR/CreateReadResponse")]
        int CreateRead(string apiKey, int hitid, AlsaNix.LPR.ApiHitRead read);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateRead", ReplyAction="http://tempuri.org/ILPR/CreateReadResponse")]
        System.Threading.Tasks.Task<int> CreateReadAsync(string apiKey, int hitid, AlsaNix.LPR.ApiHitRead read);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/SendImageContent", ReplyAction="http://tempuri.org/ILPR/SendImageContentResponse")]
        bool SendImageContent(string apiKey, int readid, string filedata, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/SendImageContent", ReplyAction="http://tempuri.org/ILPR/SendImageContentResponse")]
        System.Threading.Tasks.Task<bool> SendImageContentAsync(string apiKey, int readid, string filedata, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/SendPartialImage", ReplyAction="http://tempuri.org/ILPR/SendPartialImageResponse")]
        bool SendPartialImage(string apiKey, int readid, string filedata);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/SendPartialImage", ReplyAction="http://tempuri.org/ILPR/SendPartialImageResponse")]
        System.Threading.Tasks.Task<bool> SendPartialImageAsync(string apiKey, int readid, string filedata);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/FinalizeImageWithMD5", ReplyAction="http://tempuri.org/ILPR/FinalizeImageWithMD5Response")]
        bool FinalizeImageWithMD5(string apiKey, int readid, string MD5);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/FinalizeImageWithMD5", ReplyAction="http://tempuri.org/ILPR/FinalizeImageWithMD5Response")]
        System.Threading.Tasks.Task<bool> FinalizeImageWithMD5Async(string apiKey, int readid, string MD5);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/FinalizeImageWithTypeMD5", ReplyAction="http://tempuri.org/ILPR/FinalizeImageWithTypeMD5Response")]
        bool FinalizeImageWithTypeMD5(string apiKey, int readid, string MD5, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/FinalizeImageWithTypeMD5", ReplyAction="http://tempuri.org/ILPR/FinalizeImageWithTypeMD5Response")]
        System.Threading.Tasks.Task<bool> FinalizeImageWithTypeMD5Async(string apiKey, int readid, string MD5, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/FinalizeHit", ReplyAction="http://tempuri.org/ILPR/FinalizeHitResponse")]
        void FinalizeHit(string apiKey, int hitid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/FinalizeHit", ReplyAction="http://tempuri.org/ILPR/FinalizeHitResponse")]
        System.Threading.Tasks.Task FinalizeHitAsync(string apiKey, int hitid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetLPRZoneListing", ReplyAction="http://tempuri.org/ILPR/GetLPRZoneListingResponse")]
        string[] GetLPRZoneListing(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetLPRZoneListing", ReplyAction="http://tempuri.org/ILPR/GetLPRZoneListingResponse")]
        System.Threading.Tasks.Task<string[]> GetLPRZoneListingAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/InitializeLPRSyncAPI", ReplyAction="http://tempuri.org/ILPR/InitializeLPRSyncAPIResponse")]
        AlsaNix.LPR.ApiVehicleItem[] InitializeLPRSyncAPI(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/InitializeLPRSyncAPI", ReplyAction="http://tempuri.org/ILPR/InitializeLPRSyncAPIResponse")]
        System.Threading.Tasks.Task<AlsaNix.LPR.ApiVehicleItem[]> InitializeLPRSyncAPIAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetLPRSyncData", ReplyAction="http://tempuri.org/ILPR/GetLPRSyncDataResponse")]
        AlsaNix.LPR.ApiVehicleItem[] GetLPRSyncData(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetLPRSyncData", ReplyAction="http://tempuri.org/ILPR/GetLPRSyncDataResponse")]
        System.Threading.Tasks.Task<AlsaNix.LPR.ApiVehicleItem[]> GetLPRSyncDataAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateHitDetail", ReplyAction="http://tempuri.org/ILPR/CreateHitDetailResponse")]
        int CreateHitDetail(string apiKey, string badgeNumber, AlsaNix.LPR.ApiHitItemDetail hit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateHitDetail", ReplyAction="http://tempuri.org/ILPR/CreateHitDetailResponse")]
        System.Threading.Tasks.Task<int> CreateHitDetailAsync(string apiKey, string badgeNumber, AlsaNix.LPR.ApiHitItemDetail hit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateReadDetail", ReplyAction="http://tempuri.org/ILPR/CreateReadDetailResponse")]
        int CreateReadDetail(string apiKey, System.Nullable<int> hitid, AlsaNix.LPR.ApiHitReadDetail read);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateReadDetail", ReplyAction="http://tempuri.org/ILPR/CreateReadDetailResponse")]
        System.Threading.Tasks.Task<int> CreateReadDetailAsync(string apiKey, System.Nullable<int> hitid, AlsaNix.LPR.ApiHitReadDetail read);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/SendLPRImageContent", ReplyAction="http://tempuri.org/ILPR/SendLPRImageContentResponse")]
        bool SendLPRImageContent(string apiKey, int readid, string filedata, string type, System.DateTime readDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/SendLPRImageContent", ReplyAction="http://tempuri.org/ILPR/SendLPRImageContentResponse")]
        System.Threading.Tasks.Task<bool> SendLPRImageContentAsync(string apiKey, int readid, string filedata, string type, System.DateTime readDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/SendOccupancyData", ReplyAction="http://tempuri.org/ILPR/SendOccupancyDataResponse")]
        bool SendOccupancyData(string apiKey, AlsaNix.LPR.ApiOccupancyDetail[] occupancy);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetSenSenLPRZoneListing", ReplyAction="http://tempuri.org/ILPR/GetSenSenLPRZoneListingResponse")]
        string[] GetSenSenLPRZoneListing(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetSenSenLPRZoneListing", ReplyAction="http://tempuri.org/ILPR/GetSenSenLPRZoneListingResponse")]
        System.Threading.Tasks.Task<string[]> GetSenSenLPRZoneListingAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/InitializeSenSenLPRSyncAPI", ReplyAction="http://tempuri.org/ILPR/InitializeSenSenLPRSyncAPIResponse")]
        AlsaNix.LPR.ApiVehicleItem[] InitializeSenSenLPRSyncAPI(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/InitializeSenSenLPRSyncAPI", ReplyAction="http://tempuri.org/ILPR/InitializeSenSenLPRSyncAPIResponse")]
        System.Threading.Tasks.Task<AlsaNix.LPR.ApiVehicleItem[]> InitializeSenSenLPRSyncAPIAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetSenSenLPRSyncData", ReplyAction="http://tempuri.org/ILPR/GetSenSenLPRSyncDataResponse")]
        AlsaNix.LPR.ApiVehicleItem[] GetSenSenLPRSyncData(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/GetSenSenLPRSyncData", ReplyAction="http://tempuri.org/ILPR/GetSenSenLPRSyncDataResponse")]
        System.Threading.Tasks.Task<AlsaNix.LPR.ApiVehicleItem[]> GetSenSenLPRSyncDataAsync(string apiKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateSenSenHit", ReplyAction="http://tempuri.org/ILPR/CreateSenSenHitResponse")]
        int CreateSenSenHit(string apiKey, AlsaNix.LPR.ApiSenSenHit hit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateSenSenHit", ReplyAction="http://tempuri.org/ILPR/CreateSenSenHitResponse")]
        System.Threading.Tasks.Task<int> CreateSenSenHitAsync(string apiKey, AlsaNix.LPR.ApiSenSenHit hit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateSenSenRead", ReplyAction="http://tempuri.org/ILPR/CreateSenSenReadResponse")]
        int CreateSenSenRead(string apiKey, AlsaNix.LPR.ApiSenSenRead read);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILPR/CreateSenSenRead", ReplyAction="http://tempuri.org/ILPR/CreateSenSenReadResponse")]
        System.Threading.Tasks.Task<int> CreateSenSenReadAsync(string apiKey, AlsaNix.LPR.ApiSenSenRead read);
    }
}
