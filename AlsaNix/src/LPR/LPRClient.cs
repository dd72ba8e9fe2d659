namespace AlsaNix.LPR {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LPRClient : System.ServiceModel.ClientBase<ILPR>, ILPR {
        
        public LPRClient() {
        }
        
        public LPRClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LPRClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LPRClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LPRClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int GetVersion(string apiKey) {
            return base.Channel.GetVersion(apiKey);
        }
        
        public System.Threading.Tasks.Task<int> GetVersionAsync(string apiKey) {
            return base.Channel.GetVersionAsync(apiKey);
        }
        
        public ApiVehicleItem[] InitializeAPI(string apiKey) {
            return base.Channel.InitializeAPI(apiKey);
        }
        
        public System.Threading.Tasks.Task<ApiVehicleItem[]> InitializeAPIAsync(string apiKey) {
            return base.Channel.InitializeAPIAsync(apiKey);
        }
        
        public ApiVehicleItem[] GetData(string apiKey) {
            return base.Channel.GetData(apiKey);
        }
        
        public System.Threading.Tasks.Task<ApiVehicleItem[]> GetDataAsync(string apiKey) {
            return base.Channel.GetDataAsync(apiKey);
        }
        
        public int CreateHit(string apiKey, string badgeNumber, System.DateTime hitDate, string type, string custom1, string custom2) {
            return base.Channel.CreateHit(apiKey, badgeNumber, hitDate, type, custom1, custom2);
        }
        
        public System.Threading.Tasks.Task<int> CreateHitAsync(string apiKey, string badgeNumber, System.DateTime hitDate, string type, string custom1, string custom2) {
            return base.Channel.CreateHitAsync(apiKey, badgeNumber, hitDate, type, custom1, custom2);
        }
        
        public int CreateRead(string apiKey, int hitid, ApiHitRead read) {
            return base.Channel.CreateRead(apiKey, hitid, read);
        }
        
        public System.Threading.Tasks.Task<int> CreateReadAsync(string apiKey, int hitid, ApiHitRead read) {
            return base.Channel.CreateReadAsync(apiKey, hitid, read);
        }
        
        public bool SendImageContent(string apiKey, int readid, string filedata, string type) {
            return base.Channel.SendImageContent(apiKey, readid, filedata, type);
        }
        
        public System.Threading.Tasks.Task<bool> SendImageContentAsync(string apiKey, int readid, string filedata, string type) {
            return base.Channel.SendImageContentAsync(apiKey, readid, filedata, type);
        }
        
        public bool SendPartialImage(string apiKey, int readid, string filedata) {
            return base.Channel.SendPartialImage(apiKey, readid, filedata);
        }
        
        public System.Threading.Tasks.Task<bool> SendPartialImageAsync(string apiKey, int readid, string filedata) {
            return base.Channel.SendPartialImageAsync(apiKey, readid, filedata);
        }
        
        public bool FinalizeImageWithMD5(string apiKey, int readid, string MD5) {
            return base.Channel.FinalizeImageWithMD5(apiKey, readid, MD5);
        }
        
        public System.Threading.Tasks.Task<bool> FinalizeImageWithMD5Async(string apiKey, int readid, string MD5) {
            return base.Channel.FinalizeImageWithMD5Async(apiKey, readid, MD5);
        }
        
        public bool FinalizeImageWithTypeMD5(string apiKey, int readid, string MD5, string type) {
            return base.Channel.FinalizeImageWithTypeMD5(apiKey, readid, MD5, type);
        }
        
        public System.Threading.Tasks.Task<bool> FinalizeImageWithTypeMD5Async(string apiKey, int readid, string MD5, string type) {
            return base.Channel.FinalizeImageWithTypeMD5Async(apiKey, readid, MD5, type);
        }
        
        public void FinalizeHit(string apiKey, int hitid) {
            base.Channel.FinalizeHit(apiKey, hitid);
        }
        
        public System.Threading.Tasks.Task FinalizeHitAsync(string apiKey, int hitid) {
            return base.Channel.FinalizeHitAsync(apiKey, hitid);
        }
        
        public string[] GetLPRZoneListing(string apiKey) {
            return base.Channel.GetLPRZoneListing(apiKey);
        }
        
        public System.Threading.Tasks.Task<string[]> GetLPRZoneListingAsync(string apiKey) {
            return base.Channel.GetLPRZoneListingAsync(apiKey);
        }
        
        public ApiVehicleItem[] InitializeLPRSyncAPI(string apiKey) {
            return base.Channel.InitializeLPRSyncAPI(apiKey);
        }
        
        public System.Threading.Tasks.Task<ApiVehicleItem[]> InitializeLPRSyncAPIAsync(string apiKey) {
            return base.Channel.InitializeLPRSyncAPIAsync(apiKey);
        }
        
        public ApiVehicleItem[] GetLPRSyncData(string apiKey) {
            return base.Channel.GetLPRSyncData(apiKey);
        }
        
        public System.Threading.Tasks.Task<ApiVehicleItem[]> GetLPRSyncDataAsync(string apiKey) {
            return base.Channel.GetLPRSyncDataAsync(apiKey);
        }
        
        public int CreateHitDetail(string apiKey, string badgeNumber, ApiHitItemDetail hit) {
            return base.Channel.CreateHitDetail(apiKey, badgeNumber, hit);
        }
        
        public System.Threading.Tasks.Task<int> CreateHitDetailAsync(string apiKey, string badgeNumber, ApiHitItemDetail hit) {
            return base.Channel.CreateHitDetailAsync(apiKey, badgeNumber, hit);
        }
        
        public int CreateReadDetail(string apiKey, System.Nullable<int> hitid, ApiHitReadDetail read) {
            return base.Channel.CreateReadDetail(apiKey, hitid, read);
        }
        
        public System.Threading.Tasks.Task<int> CreateReadDetailAsync(string apiKey, System.Nullable<int> hitid, ApiHitReadDetail read) {
            return base.Channel.CreateReadDetailAsync(apiKey, hitid, read);
        }
        
        public bool SendLPRImageContent(string apiKey, int readid, string filedata, string type, System.DateTime readDate) {
            return base.Channel.SendLPRImageContent(apiKey, readid, filedata, type, readDate);
        }
        
        public System.Threading.Tasks.Task<bool> SendLPRImageContentAsync(string apiKey, int readid, string filedata, string type, System.DateTime readDate) {
            return base.Channel.SendLPRImageContentAsync(apiKey, readid, filedata, type, readDate);
        }
        
        public bool SendOccupancyData(string apiKey, ApiOccupancyDetail[] occupancy) {
            return base.Channel.SendOccupancyData(apiKey, occupancy);
        }
        
        public string[] GetSenSenLPRZoneListing(string apiKey) {
            return base.Channel.GetSenSenLPRZoneListing(apiKey);
        }
        
        public System.Threading.Tasks.Task<string[]> GetSenSenLPRZoneListingAsync(string apiKey) {
            return base.Channel.GetSenSenLPRZoneListingAsync(apiKey);
        }
        
        public ApiVehicleItem[] InitializeSenSenLPRSyncAPI(string apiKey) {
            return base.Channel.InitializeSenSenLPRSyncAPI(apiKey);
        }
        
        public System.Threading.Tasks.Task<ApiVehicleItem[]> InitializeSenSenLPRSyncAPIAsync(string apiKey) {
            return base.Channel.InitializeSenSenLPRSyncAPIAsync(apiKey);
        }
        
        public ApiVehicleItem[] GetSenSenLPRSyncData(string apiKey) {
            return base.Channel.GetSenSenLPRSyncData(apiKey);
        }
        
        public System.Threading.Tasks.Task<ApiVehicleItem[]> GetSenSenLPRSyncDataAsync(string apiKey) {
            return base.Channel.GetSenSenLPRSyncDataAsync(apiKey);
        }
        
        public int CreateSenSenHit(string apiKey, ApiSenSenHit hit) {
            return base.Channel.CreateSenSenHit(apiKey, hit);
        }
        
        public System.Threading.Tasks.Task<int> CreateSenSenHitAsync(string apiKey, ApiSenSenHit hit) {
            return base.Channel.CreateSenSenHitAsync(apiKey, hit);
        }
        
        public int CreateSenSenRead(string apiKey, ApiSenSenRead read) {
            return base.Channel.CreateSenSenRead(apiKey, read);
        }
        
        public System.Threading.Tasks.Task<int> CreateSenSenReadAsync(string apiKey, ApiSenSenRead read) {
            return base.Channel.CreateSenSenReadAsync(apiKey, read);
        }
    }
}
