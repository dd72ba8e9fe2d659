// Stand-in for the LORLENO server, which cannot be had here: a small SOAP server on this machine
// that hosts the operations of ILPR that the LORLENO LPR Sync service calls, with the same names
// and actions. Zones and vehicle items come from a data file; every create and send call gets a
// new id and is written to a record file that a person can read. A call with another API key
// than the one it was started with is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using AlsaNix.LPR;

namespace LorlenoServer
{
    [ServiceContract(Name = "ILPR", Namespace = "http://tempuri.org/")]
    public interface ILPR
    {
        [OperationContract] int GetVersion(string apiKey);
        [OperationContract] string[] GetLPRZoneListing(string apiKey);
        [OperationContract] string[] GetSenSenLPRZoneListing(string apiKey);
        [OperationContract] ApiVehicleItem[] InitializeLPRSyncAPI(string apiKey);
        [OperationContract] ApiVehicleItem[] InitializeSenSenLPRSyncAPI(string apiKey);
        [OperationContract] ApiVehicleItem[] GetLPRSyncData(string apiKey);
        [OperationContract] ApiVehicleItem[] GetSenSenLPRSyncData(string apiKey);
        [OperationContract] int CreateHitDetail(string apiKey, string badgeNumber, ApiHitItemDetail hit);
        [OperationContract] int CreateReadDetail(string apiKey, int? hitid, ApiHitReadDetail read);
        [OperationContract] bool SendLPRImageContent(string apiKey, int readid, string filedata, string type, DateTime readDate);
        [OperationContract] void FinalizeHit(string apiKey, int hitid);
        [OperationContract] bool SendOccupancyData(string apiKey, ApiOccupancyDetail[] occupancy);
        [OperationContract] int CreateSenSenHit(string apiKey, ApiSenSenHit hit);
        [OperationContract] int CreateSenSenRead(string apiKey, ApiSenSenRead read);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class LorlenoServer : ILPR
    {
        public const int VERSION = 2;

        private readonly string api_key;
        private readonly string data_file;
        private readonly string record_file;
        private readonly HashSet<string> served_items = new HashSet<string>();
        private int last_id = 0;

        public LorlenoServer(string api_key, string data_file, string record_file)
        {
            this.api_key = api_key;
            this.data_file = data_file;
            this.record_file = record_file;
        }

        /// <summary>
        /// Hosts a server over SOAP (BasicHttpBinding) at the given address.
        /// </summary>
        public static ServiceHost Start(string url, string api_key, string data_file, string record_file)
        {
            var host = new ServiceHost(new LorlenoServer(api_key, data_file, record_file), new Uri(url));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            host.AddServiceEndpoint(typeof(ILPR), binding, string.Empty);
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://localhost:14200/LPR";
            string key = args.Length > 1 ? args[1] : "local-test-key";
            string data = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.txt");
            string record = args.Length > 3 ? args[3] : "lorleno-record.txt";
            Start(url, key, data, record);
            Console.WriteLine("LORLENO server stand-in at " + url + ", data " + Path.GetFullPath(data) + ", record " + Path.GetFullPath(record));
            Thread.Sleep(Timeout.Infinite);
        }

        public int GetVersion(string apiKey)
        {
            CheckKey(apiKey);
            return VERSION;
        }

        public string[] GetLPRZoneListing(string apiKey)
        {
            CheckKey(apiKey);
            return ReadData().Where(line => line.StartsWith("zone ")).Select(line => line.Substring(5).Trim()).ToArray();
        }

        public string[] GetSenSenLPRZoneListing(string apiKey)
        {
            return GetLPRZoneListing(apiKey);
        }

        /// <summary>
        /// All vehicle items; the next incremental call returns only the items added after this.
        /// </summary>
        public ApiVehicleItem[] InitializeLPRSyncAPI(string apiKey)
        {
            CheckKey(apiKey);
            served_items.Clear();
            return ServeItems();
        }

        public ApiVehicleItem[] InitializeSenSenLPRSyncAPI(string apiKey)
        {
            return InitializeLPRSyncAPI(apiKey);
        }

        /// <summary>
        /// The vehicle items added to the data file since the previous call.
        /// </summary>
        public ApiVehicleItem[] GetLPRSyncData(string apiKey)
        {
            CheckKey(apiKey);
            return ServeItems();
        }

        public ApiVehicleItem[] GetSenSenLPRSyncData(string apiKey)
        {
            return GetLPRSyncData(apiKey);
        }

        public int CreateHitDetail(string apiKey, string badgeNumber, ApiHitItemDetail hit)
        {
            CheckKey(apiKey);
            return Record("CreateHitDetail badge=" + badgeNumber + " guid=" + hit.guid + " type=" + hit.hitType + " date=" + Date(hit.hitDate)
                + " custom1=" + hit.custom1 + " custom2=" + hit.custom2 + " reject_reason=" + hit.reject_reason);
        }

        public int CreateReadDetail(string apiKey, int? hitid, ApiHitReadDetail read)
        {
            CheckKey(apiKey);
            return Record("CreateReadDetail hit=" + hitid + " guid=" + read.Guid + " plate=" + read.plateNumber + " state=" + read.stateCode
                + " zone=" + read.zoneName + " date=" + Date(read.readDate) + " latitude=" + read.latitude.ToString(CultureInfo.InvariantCulture)
                + " longitude=" + read.longitude.ToString(CultureInfo.InvariantCulture) + " vehicle=" + read.vehiclename + " user=" + read.username);
        }

        public bool SendLPRImageContent(string apiKey, int readid, string filedata, string type, DateTime readDate)
        {
            CheckKey(apiKey);
            Record("SendLPRImageContent read=" + readid + " type=" + type + " date=" + Date(readDate) + " bytes=" + Convert.FromBase64String(filedata).Length);
            return true;
        }

        public void FinalizeHit(string apiKey, int hitid)
        {
            CheckKey(apiKey);
            Record("FinalizeHit hit=" + hitid);
        }

        public bool SendOccupancyData(string apiKey, ApiOccupancyDetail[] occupancy)
        {
            CheckKey(apiKey);
            Record("SendOccupancyData rows=" + occupancy.Length + ": " + string.Join("; ", occupancy.Select(o =>
                o.name + " capacity=" + o.capacity + " vehicles=" + o.vehicles + " violations=" + o.violations)));
            return true;
        }

        public int CreateSenSenHit(string apiKey, ApiSenSenHit hit)
        {
            CheckKey(apiKey);
            return Record("CreateSenSenHit guid=" + hit.guid + " type=" + hit.hit_type + " date=" + Date(hit.date) + " action=" + hit.user_action
                + " accept_reason=" + hit.accept_reason + " reject_reason=" + hit.reject_reason + " permit=" + hit.permit_number
                + " violation=" + hit.suggested_violation_code + " reads=" + hit.reads.Length + ": " + string.Join("; ", hit.reads.Select(Describe)));
        }

        public int CreateSenSenRead(string apiKey, ApiSenSenRead read)
        {
            CheckKey(apiKey);
            return Record("CreateSenSenRead " + Describe(read));
        }

        private static string Describe(ApiSenSenRead read)
        {
            return "guid=" + read.guid + " plate=" + read.plate_number + " state=" + read.plate_state + " zone=" + read.zone_name
                + " date=" + Date(read.date) + " unit=" + read.vehicle_code + " user=" + read.user_code
                + " plate_image=" + (read.plate_image ?? string.Empty).Length + " context_image=" + (read.context_image ?? string.Empty).Length
                + " polygon_points=" + (read.zone_polygon == null ? 0 : read.zone_polygon.Length);
        }

        private void CheckKey(string apiKey)
        {
            if (apiKey != api_key)
                throw new FaultException("Invalid API key");
        }

        private string[] ReadData()
        {
            return File.ReadAllLines(data_file).Select(line => line.Trim()).Where(line => line.Length > 0 && !line.StartsWith("#")).ToArray();
        }

        private ApiVehicleItem[] ServeItems()
        {
            var items = new List<ApiVehicleItem>();
            foreach (string line in ReadData().Where(line => !line.StartsWith("zone ")))
            {
                if (!served_items.Add(line))
                    continue;
                string[] fields = line.Split(';');
                string kind = fields[5].ToLowerInvariant();
                items.Add(new ApiVehicleItem
                {
                    zoneCode = fields[0],
                    stateCode = fields[1],
                    plateNumber = fields[2],
                    activeDate = DateTime.Parse(fields[3], CultureInfo.InvariantCulture),
                    expiryDate = DateTime.Parse(fields[4], CultureInfo.InvariantCulture),
                    isPass = kind == "pass",
                    isPermit = kind == "permit",
                    isWarning = kind == "warning",
                    isWarnPerm = kind == "warnperm",
                    permitNumber = fields.Length > 6 ? fields[6] : string.Empty
                });
            }
            return items.ToArray();
        }

        /// <summary>
        /// Appends one line to the record under a new id, which it returns.
        /// </summary>
        private int Record(string text)
        {
            int id = Interlocked.Increment(ref last_id);
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " #" + id + " " + text;
            lock (record_file)
                File.AppendAllText(record_file, line + Environment.NewLine);
            return id;
        }

        private static string Date(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
