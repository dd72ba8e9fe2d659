/*
 * Turns one XML file into either a vehicle hit or a single read. ParseFile reads the file, drops
 * the XML declaration lines and loads the rest, and ParseRecordFromXML flattens the root element's
 * children into a name-to-value map. The root element's name then picks a builder for a hotlist,
 * overtime, permit, shared permit or in-lot violation hit, or for a bare read. Each hit builder
 * checks its required fields, sets the hit type, guid, date and custom values, and hands the
 * embedded read fragments to ParseReadFromXML or ParseEntranceReadFromXML. The static
 * ignore_cameras list, refreshed by ParseFile, is shared by every hit builder, and each builder
 * returns null when any read comes from a listed camera.
 */
using VALNERA.Logging;
using AlsaNix.Data;
using AlsaNix.Data.Genetec;
using AlsaNix.Data.Parsing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace AlsaNix.Parsing
{
    /// <summary>
    /// Every member is static, and the field-name constants are protected so that derived classes
    /// can look up the same element names.
    /// </summary>
    public class Parsing
    {
        #region Fields

        /// <summary>
        /// These elements sit directly under an InLotViolation root. TimestampUtc, ParkingZoneName
        /// and EntranceRead are checked for presence, while ViolationReason and ParkingRuleName are
        /// looked up without any presence check.
        /// </summary>
        protected const string FIELD_TIMESTAMPUTC = "TimestampUtc";
        protected const string FIELD_PARKINGZONENAME = "ParkingZoneName";
        protected const string FIELD_VIOLATIONREASON = "ViolationReason";
        protected const string FIELD_PARKINGRULENAME = "ParkingRuleName";
        protected const string FIELD_ENTRANCEREAD = "EntranceRead";

        //Entrance Read Fields
        protected const string FIELD_PLATENUMBER = "PlateNumber";
        /// <summary>
        /// These elements sit inside the EntranceRead fragment that ParseEntranceReadFromXML maps.
        /// ReadId becomes the read guid and LprImage becomes the plate image attachment.
        /// </summary>
        protected const string FIELD_READTIMESTAMPUTC = "ReadTimestampUtc";
        protected const string FIELD_DEVICEID = "DeviceId";
        protected const string FIELD_LPRIMAGE = "LprImage";
        protected const string FIELD_READID = "ReadId";
        protected const string FIELD_PLATESTATE = "PlateState";
        protected const string FIELD_UNITID = "UnitId";


        /// <summary>
        /// Every hit type checks that this element is present, and its value is copied into Custom1
        /// for every type except violations.
        /// </summary>
        protected const string FIELD_USER_ACTION = "UserAction";

        //Read Fields
        protected const string FIELD_READ = "Read";
        /// <summary>
        /// These elements sit inside a Read element, and Read is both the root name of a bare read
        /// file and the element ParseReadFromXML looks for. Date and Time also appear at the root
        /// of hit records, where ParseRecordFromXML turns them into DateTime values. Inside a read
        /// they stay text and are parsed separately.
        /// </summary>
        protected const string FIELD_HIT_ID = "HitID";
        protected const string FIELD_VEHICLE_ID = "VehicleID";
        protected const string FIELD_PATROLLER_NAME = "PatrollerName";
        protected const string FIELD_USER_NAME = "UserName";
        protected const string FIELD_PLATE = "Plate";
        protected const string FIELD_DATE = "Date";
        protected const string FIELD_TIME = "Time";
        protected const string FIELD_REJECT_REASON = "RejectReason";
        protected const string FIELD_SHARP_NAME = "SharpName";
        protected const string FIELD_PLATE_IMAGE = "PlateImage";
        protected const string FIELD_CONTEXT_IMAGE = "ContextImage";
        protected const string FIELD_OVERVIEW_IMAGE = "OverviewImage";
        protected const string FIELD_IS_HIT = "IsHit";
        /// <summary>
        /// Coordinates come either as DMS text led by a hemisphere letter or as plain decimals, and
        /// a read must carry at least one form for each axis.
        /// </summary>
        protected const string FIELD_LATITUDE_DMS = "LatitudeDMS";
        protected const string FIELD_LONGITUDE_DMS = "LongitudeDMS";
        protected const string FIELD_LATITUDE = "Latitude";
        protected const string FIELD_LONGITUDE = "Longitude";
        protected const string FIELD_STATE = "State";

        //Violation Custom Fields
        protected const string FIELD_PARKING_LOT = "ParkingLot";

        //Hotlist Hit Specific Fields
        private const string FIELD_HOTLIST_CATEGORY = "HotlistCategory";
        /// <summary>
        /// HotlistCategory goes to Custom2, and Vehicle carries the single read fragment of a
        /// hotlist hit.
        /// </summary>
        private const string FIELD_MATCHED_PLATE = "MatchedPlate";
        private const string FIELD_VEHICLE = "Vehicle";

        //Overtime Hit Specific Fields
        private const string FIELD_ZONE_NAME = "ZoneName";
        /// <summary>
        /// FirstRead and LastRead each hold a read fragment, and an overtime hit keeps the two
        /// reads in that order.
        /// </summary>
        private const string FIELD_FIRST_READ = "FirstRead";
        private const string FIELD_LAST_READ = "LastRead";

        //Permit Hit Specific Fields
        private const string FIELD_NAME = "Name";

        //Shared Permit Hit Specific Fields
        private const string FIELD_FIRST_VEHICLE = "FirstVehicle";
        /// <summary>
        /// FirstVehicle and SecondVehicle hold the two read fragments of a shared permit hit.
        /// </summary>
        private const string FIELD_SECOND_VEHICLE = "SecondVehicle";

        // Used for PermitHit and SharedPermitHit
        private const string FIELD_HIT = "Hit"; 

        #endregion Fields


        
        /// <summary>
        /// Holds the camera names whose hits are discarded. ParseFile replaces it by splitting
        /// MainService.ignore_camera on ';', so "CAM1;CAM2" gives two entries. The list is static,
        /// so when that setting is empty the list from an earlier call stays in effect. Empty
        /// entries produced by doubled separators are skipped when names are compared.
        /// </summary>
        private static string[] ignore_cameras = new string[0];
        
        /// <summary>
        /// Returns a VehicleHitInfo for a hit file, a VehicleHitReadInfo for a Read file, or null
        /// when parsing fails or the hit comes from an ignored camera. The version argument only
        /// affects the hit type of an InLotViolation. The hit builders throw their validation
        /// exceptions before entering their own try blocks, so those exceptions end up in this
        /// method's catch.
        /// </summary>
        public static object ParseFile(FileInfo file, int? version)
        {
            try
            {
                if (!String.IsNullOrEmpty(MainService.ignore_camera))
                {
                    ignore_cameras = MainService.ignore_camera.Split(';');
                }
                StringBuilder documentContent = new StringBuilder();
                // Reads the file line by line and drops every line that contains "<?xml" in any
                // letter case. The whole line is dropped, not just the declaration. The kept lines
                // are joined with no separator, so text split across two lines is glued together.
                using (StreamReader sr = new StreamReader(file.FullName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.IndexOf("<?xml", StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            documentContent.Append(line);
                        }
                    }
                }

                //Read from stream
                XmlDocument document = new XmlDocument();
                // With a null XmlResolver the loader does not resolve any external DTD or entity
                // that the file references.
                document.XmlResolver = null;
                document.Load(new StringReader(documentContent.ToString()));

                //Parse information
                var record = ParseRecordFromXML(document);

                //Generate core object from record by content type
                switch (document.DocumentElement.Name)
                {
                    // Dispatch is on the exact, case-sensitive name of the root element. Any other
                    // root throws NotImplementedException, which the catch below receives.
                    case "Hotlist":
                        return ParseHotlistHitFromRecord(record);
                    case "SharedPermitHit":
                        return ParseSharedPermitHitFromRecord(record);
                    case "PermitHit":
                        return ParsePermitHitFromRecord(record);
                    case "OvertimeHit":
                        return ParseOvertimeHitFromRecord(record);
                    // A bare Read file is parsed from the whole document text with no zone name,
                    // so the read's own ParkingLot can supply one. The ignore-camera list is not
                    // applied on this path.
                    case FIELD_READ:
                        return ParseReadFromXML(record.RecordContent, String.Empty);
                    case "InLotViolation":
                        // The version only decides between the "H" and "V" hit types inside the
                        // violation builder.
                        return ParseViolationFromRecord(record, version);                        
                    default:
                        throw new NotImplementedException();
                }
                
            }
            catch (Exception ex)
            {
                // Any exception from loading, from record parsing or from builder validation
                // arrives here. Null is returned only if SOLRAZOError.Throw returns.
                SOLRAZOError.Throw("Error parsing record", ex);
                return null;
            }
        }

        /// <summary>
        /// Parses the standard fields of the record
        /// </summary>
        /// <param name="document">XML Document that contains the read being parsed</param>
        /// <returns></returns>
        public static Record ParseRecordFromXML(XmlDocument document)
        {
            // Walks only the root's direct children and keys each value by element name. Date and
            // Time become DateTime values, and Add throws on a second Date or Time element. Any
            // element with content, plain text included, takes the branch that stores InnerXml.
            // Nested reads are therefore kept as markup, and entities stay escaped, so "A &amp; B"
            // is stored as written. Only empty elements reach the InnerText branch, which stores
            // "". For every other name, a later duplicate replaces the earlier value.
            var record = new Record();
            // RecordContent keeps the full document markup, so hits can store it as rawData and a
            // bare read can be parsed again from it.
            record.RecordContent = document.InnerXml;                        

            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                if (node.Name == FIELD_DATE || node.Name == FIELD_TIME)
                {
                    // DateTime.Parse uses the current culture, and a value it cannot parse throws
                    // and fails the whole file.
                    record.Fields.Add(node.Name, DateTime.Parse(node.InnerText));
                }
                else if (node.HasChildNodes)
                {
                    if (record.Fields.ContainsKey(node.Name))
                    {
                        record.Fields.Remove(node.Name);
                        record.Fields[node.Name] = node.InnerXml;
                    }
                    else
                    {
                        record.Fields.Add(node.Name, node.InnerXml);
                    }
                }
                else
                {
                    //Quick and dirty for duplicate fields (because of reads)
                    if (record.Fields.ContainsKey(node.Name))
                    {
                        record.Fields.Remove(node.Name);
                        record.Fields[node.Name] = node.InnerText;
                    }
                    else
                    {
                        record.Fields.Add(node.Name, node.InnerText);
                    }
                        
                }
            }

            // The flag is set unconditionally, because any failure above throws instead of
            // returning a record with the flag left false.
            record.ParsedSuccessfully = true;
            return record;
        }

        /// <summary>
        /// Builds a hit of type "H" with one read taken from the Vehicle fragment. HitID must have
        /// a non-empty value. The other checks only need the element to exist, because HasValue is
        /// never true for a missing key. An empty &lt;Vehicle/&gt; therefore passes here and then
        /// fails inside the try, where ParseReadFromXML finds no Read element.
        /// </summary>
        private static VehicleHitInfo ParseHotlistHitFromRecord(Record record)
        {
            // These fields must be present in XML otherwise the file is not valid
            if (!HasValue(record, FIELD_HIT_ID))
                throw new Exception("HitID (guid) is not present");
            if (!record.Fields.ContainsKey(FIELD_DATE) && !HasValue(record, FIELD_DATE))
                throw new Exception("Date is not present");
            if (!record.Fields.ContainsKey(FIELD_TIME) && !HasValue(record, FIELD_TIME))
                throw new Exception("Time is not present");
            if (!record.Fields.ContainsKey(FIELD_USER_ACTION) && !HasValue(record, FIELD_USER_ACTION))
                throw new Exception("User Action not present");
            if (!record.Fields.ContainsKey(FIELD_HOTLIST_CATEGORY) && !HasValue(record, FIELD_HOTLIST_CATEGORY))
                throw new Exception("Hotlist Category not present");
            if (!record.Fields.ContainsKey(FIELD_MATCHED_PLATE) && !HasValue(record, FIELD_MATCHED_PLATE))
                throw new Exception("Matched Plate not present");
            if (!record.Fields.ContainsKey(FIELD_VEHICLE) && !HasValue(record, FIELD_VEHICLE))
                throw new Exception("Vehicle not present");

            try
            { 
                VehicleHitInfo hitInfo = new VehicleHitInfo();
                hitInfo.hittype = "H";
                // HitID is stored as markup text by ParseRecordFromXML, so the string cast holds,
                // and escaped characters in it stay escaped.
                hitInfo.guid = (string)record.Fields[FIELD_HIT_ID];
                DateTime date = (DateTime)record.Fields[FIELD_DATE];
                DateTime time = (DateTime)record.Fields[FIELD_TIME];
                // Takes the calendar day from Date and the time of day from Time and drops
                // fractional seconds, so a Time of 14:05:09.750 yields 14:05:09.
                hitInfo.hitDate = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
                hitInfo.rawData = record.RecordContent;

                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hitInfo.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }
                //This is a hack to handle environments where zone name is empty for hotlist hits                
                string zoneName = String.Empty;
                // A hotlist record has no zone element, so only ParkingLot can supply the zone.
                // When ParkingLot is absent, the empty string lets ParseReadFromXML fall back to
                // the read's own ParkingLot.
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    zoneName = (string)record.Fields[FIELD_PARKING_LOT];
                }

                // Zone names are upper-cased and cut to 25 characters, so a 30-character name
                // keeps its first 25.
                if (zoneName != null)
                {
                    zoneName = zoneName.ToUpper();
                    if (zoneName.Length > 25)
                    {
                        zoneName = zoneName.Substring(0, 25);
                    }
                }

                // Custom1 carries the user action and Custom2 the hotlist category. The casts rely
                // on ParseRecordFromXML storing every field other than Date and Time as a string.
                hitInfo.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                hitInfo.Custom2 = (string)record.Fields[FIELD_HOTLIST_CATEGORY];
                hitInfo.reads = new VehicleHitReadInfo[] { ParseReadFromXML((string)record.Fields[FIELD_VEHICLE], zoneName) };

                // Camera names are compared trimmed and upper-cased, so " cam1 " in the setting
                // matches a read whose SharpName is "Cam1". One match on any read drops the whole
                // hit by returning null.
                foreach (VehicleHitReadInfo vehicleHitReadInfo in hitInfo.reads)
                {
                    foreach (string ignore_camera in ignore_cameras)
                    {
                        if (!String.IsNullOrEmpty(vehicleHitReadInfo.sharpName)
                            && !String.IsNullOrEmpty(ignore_camera)
                            && vehicleHitReadInfo.sharpName.Trim().ToUpper().Equals(ignore_camera.Trim().ToUpper())
                            )
                        {
                            return null;
                        }
                    }
                }

                return hitInfo;
            }
            catch (Exception ex)
            {
                // Reached for errors after validation, such as a read fragment that fails its own
                // checks.
                SOLRAZOError.Throw("Error parsing Hotlist Hit", ex);
                return null;
            }            
        }

        /// <summary>
        /// Builds a hit of type "O" from two reads, FirstRead then LastRead, that share one zone
        /// name. Validation follows the hotlist pattern: only HitID must be non-empty, and the
        /// other fields only need to be present.
        /// </summary>
        private static VehicleHitInfo ParseOvertimeHitFromRecord(Record record)
        {
            // These fields must be present in XML otherwise the file is not valid
            if (!HasValue(record, FIELD_HIT_ID))
                throw new Exception("HitID (guid) is not present");
            if (!record.Fields.ContainsKey(FIELD_DATE) && !HasValue(record, FIELD_DATE))
                throw new Exception("Date is not present");
            if (!record.Fields.ContainsKey(FIELD_TIME) && !HasValue(record, FIELD_TIME))
                throw new Exception("Time is not present");
            if (!record.Fields.ContainsKey(FIELD_USER_ACTION) && !HasValue(record, FIELD_USER_ACTION))
                throw new Exception("User Action not present");
            if (!record.Fields.ContainsKey(FIELD_ZONE_NAME) && !HasValue(record, FIELD_ZONE_NAME))
                throw new Exception("Zone Name not present");
            if (!record.Fields.ContainsKey(FIELD_FIRST_READ) && !HasValue(record, FIELD_FIRST_READ))
                throw new Exception("First Read field not present");
            if (!record.Fields.ContainsKey(FIELD_LAST_READ) && !HasValue(record, FIELD_LAST_READ))
                throw new Exception("Last Read field not present");

            try
            { 
                VehicleHitInfo hitInfo = new VehicleHitInfo();
                hitInfo.hittype = "O";
                hitInfo.guid = (string)record.Fields[FIELD_HIT_ID];
                DateTime date = (DateTime)record.Fields[FIELD_DATE];
                DateTime time = (DateTime)record.Fields[FIELD_TIME];
                hitInfo.hitDate = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
                hitInfo.rawData = record.RecordContent;

                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hitInfo.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }

                //This is a hack to handle environments where zone name is empty for hits                
                string zoneName = String.Empty;
                // ZoneName is read first, and ParkingLot overrides it whenever present, even when
                // empty. ZoneName "North" with an empty <ParkingLot/> therefore leaves an empty
                // zone, which ParseReadFromXML fills from each read's own ParkingLot.
                if (record.Fields.ContainsKey(FIELD_ZONE_NAME))
                {
                    zoneName = (string)record.Fields[FIELD_ZONE_NAME];
                }
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    zoneName = (string)record.Fields[FIELD_PARKING_LOT];
                }

                if (zoneName != null)
                {
                    zoneName = zoneName.ToUpper();
                    if (zoneName.Length > 25)
                    {
                        zoneName = zoneName.Substring(0, 25);
                    }
                }

                hitInfo.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                // Overtime hits have no category, so Custom2 is set to an empty string.
                hitInfo.Custom2 = "";
                // Both reads receive the same zone, and the whole hit fails if either read fails
                // its checks.
                hitInfo.reads = new VehicleHitReadInfo[] { ParseReadFromXML((string)record.Fields[FIELD_FIRST_READ], zoneName), ParseReadFromXML((string)record.Fields[FIELD_LAST_READ], zoneName) };
                
                // A listed camera on either of the two reads discards the hit.
                foreach (VehicleHitReadInfo vehicleHitReadInfo in hitInfo.reads)
                {
                    foreach (string ignore_camera in ignore_cameras)
                    {
                        if (!String.IsNullOrEmpty(vehicleHitReadInfo.sharpName)
                            && !String.IsNullOrEmpty(ignore_camera)
                            && vehicleHitReadInfo.sharpName.Trim().ToUpper().Equals(ignore_camera.Trim().ToUpper())
                            )
                        {
                            return null;
                        }
                    }
                }

                return hitInfo;
            }
            catch (Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Overtime Hit", ex);
                return null;
            }            
        }

        /// <summary>
        /// Builds a hit of type "P" with one read taken from the Hit fragment. A Name or a
        /// ParkingLot element must exist, and ParkingLot wins when both are present.
        /// </summary>
        private static VehicleHitInfo ParsePermitHitFromRecord(Record record)
        {
            // These fields must be present in XML otherwise the file is not valid
            if (!HasValue(record, FIELD_HIT_ID))
                throw new Exception("HitID (guid) is not present");
            if (!record.Fields.ContainsKey(FIELD_DATE) && !HasValue(record, FIELD_DATE))
                throw new Exception("Date is not present");
            if (!record.Fields.ContainsKey(FIELD_TIME) && !HasValue(record, FIELD_TIME))
                throw new Exception("Time is not present");
            if (!record.Fields.ContainsKey(FIELD_USER_ACTION) && !HasValue(record, FIELD_USER_ACTION))
                throw new Exception("User Action not present");
            // Throws only when both the Name and the ParkingLot elements are missing.
            if ((!record.Fields.ContainsKey(FIELD_NAME) && !HasValue(record, FIELD_NAME))
                && (!record.Fields.ContainsKey(FIELD_PARKING_LOT) && !HasValue(record, FIELD_PARKING_LOT)))
                throw new Exception("Name or Parking Lot not present");
            if (!record.Fields.ContainsKey(FIELD_HIT) && !HasValue(record, FIELD_HIT))
                throw new Exception("Hit field not present");

            try
            { 
                VehicleHitInfo hitInfo = new VehicleHitInfo();
                hitInfo.hittype = "P";
                hitInfo.guid = (string)record.Fields[FIELD_HIT_ID];
                DateTime date = (DateTime)record.Fields[FIELD_DATE];
                DateTime time = (DateTime)record.Fields[FIELD_TIME];
                hitInfo.hitDate = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
                hitInfo.rawData = record.RecordContent;

                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hitInfo.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }

                //This is a hack to handle environments where zone name is empty for hits                
                string zoneName = String.Empty;
                // Name gives the zone first, and ParkingLot replaces it when present, so the later
                // assignment has priority.
                if (record.Fields.ContainsKey(FIELD_NAME))
                {
                    zoneName = (string)record.Fields[FIELD_NAME];
                }
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    zoneName = (string)record.Fields[FIELD_PARKING_LOT];
                }

                if (zoneName != null)
                {
                    zoneName = zoneName.ToUpper();
                    if (zoneName.Length > 25)
                    {
                        zoneName = zoneName.Substring(0, 25);
                    }
                }

                hitInfo.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                hitInfo.Custom2 = "";
                // The single read is taken from the Hit element's inner markup, which must contain
                // a Read element.
                hitInfo.reads = new VehicleHitReadInfo[] { ParseReadFromXML((string)record.Fields[FIELD_HIT], zoneName) };

                foreach (VehicleHitReadInfo vehicleHitReadInfo in hitInfo.reads)
                {
                    foreach (string ignore_camera in ignore_cameras)
                    {
                        if (!String.IsNullOrEmpty(vehicleHitReadInfo.sharpName)
                            && !String.IsNullOrEmpty(ignore_camera)
                            && vehicleHitReadInfo.sharpName.Trim().ToUpper().Equals(ignore_camera.Trim().ToUpper())
                            )
                        {
                            return null;
                        }
                    }
                }

                return hitInfo;
            }
            catch (Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Permit Hit", ex);
                // Reached for errors after validation, such as a Hit fragment without the required
                // read fields.
                return null;
            }
        }

        /// <summary>
        /// Builds a hit of type "S" from the FirstVehicle and SecondVehicle reads. Unlike the
        /// permit builder, it requires neither Name nor ParkingLot, so the zone may stay empty and
        /// be taken from each read instead.
        /// </summary>
        private static VehicleHitInfo ParseSharedPermitHitFromRecord(Record record)
        {
            // These fields must be present in XML otherwise the file is not valid
            if (!HasValue(record, FIELD_HIT_ID))
                throw new Exception("HitID (guid) is not present");
            if (!record.Fields.ContainsKey(FIELD_DATE) && !HasValue(record, FIELD_DATE))
                throw new Exception("Date is not present");
            if (!record.Fields.ContainsKey(FIELD_TIME) && !HasValue(record, FIELD_TIME))
                throw new Exception("Time is not present");
            if (!record.Fields.ContainsKey(FIELD_USER_ACTION) && !HasValue(record, FIELD_USER_ACTION))
                throw new Exception("User Action not present");
            if (!record.Fields.ContainsKey(FIELD_FIRST_VEHICLE) && !HasValue(record, FIELD_FIRST_VEHICLE))
                throw new Exception("First Vehicle not present");
            if (!record.Fields.ContainsKey(FIELD_SECOND_VEHICLE) && !HasValue(record, FIELD_SECOND_VEHICLE))
                throw new Exception("Second Vehicle not present");

            try
            { 
                VehicleHitInfo hitInfo = new VehicleHitInfo();
                hitInfo.hittype = "S";
                hitInfo.guid = (string)record.Fields[FIELD_HIT_ID];
                DateTime date = (DateTime)record.Fields[FIELD_DATE];
                DateTime time = (DateTime)record.Fields[FIELD_TIME];
                hitInfo.hitDate = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
                hitInfo.rawData = record.RecordContent;

                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hitInfo.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }

                //This is a hack to handle environments where zone name is empty for hits                
                string zoneName = String.Empty;
                if (record.Fields.ContainsKey(FIELD_NAME))
                {
                    zoneName = (string)record.Fields[FIELD_NAME];
                }
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    zoneName = (string)record.Fields[FIELD_PARKING_LOT];
                }

                if (zoneName != null)
                {
                    zoneName = zoneName.ToUpper();
                    if (zoneName.Length > 25)
                    {
                        zoneName = zoneName.Substring(0, 25);
                    }
                }

                hitInfo.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                hitInfo.Custom2 = "";
                // When the shared zone is empty, each read takes its own ParkingLot, so the two
                // reads may end up with different zones.
                hitInfo.reads = new VehicleHitReadInfo[] { ParseReadFromXML((string)record.Fields[FIELD_FIRST_VEHICLE], zoneName), ParseReadFromXML((string)record.Fields[FIELD_SECOND_VEHICLE], zoneName) };

                foreach (VehicleHitReadInfo vehicleHitReadInfo in hitInfo.reads)
                {
                    foreach (string ignore_camera in ignore_cameras)
                    {
                        if (!String.IsNullOrEmpty(vehicleHitReadInfo.sharpName)
                            && !String.IsNullOrEmpty(ignore_camera)
                            && vehicleHitReadInfo.sharpName.Trim().ToUpper().Equals(ignore_camera.Trim().ToUpper())
                            )
                        {
                            return null;
                        }
                    }
                }

                return hitInfo;
            }
            catch (Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Shared Permit Hit", ex);
                return null;
            }            
        }

        /// <summary>
        /// Builds an in-lot violation hit with one entrance read. Its date comes from a UTC
        /// timestamp converted to local time, not from separate Date and Time fields. The guid is
        /// generated, so parsing the same file twice gives two different guids.
        /// </summary>
        private static VehicleHitInfo ParseViolationFromRecord(Record record, int? version)
        {

            // These fields must be present in XML otherwise the file is not valid
            if (!record.Fields.ContainsKey(FIELD_TIMESTAMPUTC) && !HasValue(record, FIELD_TIMESTAMPUTC))
                throw new Exception("TimestampUtc is not present");
            // As in the other builders, these checks throw only when the element is absent. An
            // empty ParkingZoneName passes here, but ParseEntranceReadFromXML then rejects the
            // empty zone inside the try.
            if (!record.Fields.ContainsKey(FIELD_ENTRANCEREAD) && !HasValue(record, FIELD_ENTRANCEREAD))
                throw new Exception("Entrance Read not present");            
            if (!record.Fields.ContainsKey(FIELD_PARKINGZONENAME) && !HasValue(record, FIELD_PARKINGZONENAME))
                throw new Exception("ParkingZoneName not present");      

            try
            {
                VehicleHitInfo hitInfo = new VehicleHitInfo();
                // A missing version, or a version of 0 or 1, gives "H", while a version of 2 or
                // more gives "V".
                if (!version.HasValue || (version.HasValue && version.Value <= 1))
                    hitInfo.hittype = "H";
                else
                    hitInfo.hittype = "V";
                hitInfo.guid = Guid.NewGuid().ToString();
                string timestamp = (string)record.Fields[FIELD_TIMESTAMPUTC];
                // DateTimeOffset.Parse honours the offset written in the text, and LocalDateTime
                // converts the result to the machine's local zone, so a value ending in Z shifts
                // by the local UTC offset.
                DateTime date = DateTimeOffset.Parse(timestamp).LocalDateTime;
                hitInfo.hitDate = date;

                // The zone is upper-cased and cut to 25 characters before the entrance read
                // receives it.
                string zoneName = (string)record.Fields[FIELD_PARKINGZONENAME];
                zoneName = zoneName.ToUpper();
                if (zoneName.Length > 25)
                {
                    zoneName = zoneName.Substring(0, 25);
                }
                // ViolationReason and ParkingRuleName are not among the fields checked above.
                // Values longer than 200 characters are cut, so a 250-character reason keeps its
                // first 200.
                string violationReason = (string)record.Fields[FIELD_VIOLATIONREASON];
                if (!String.IsNullOrEmpty(violationReason) && violationReason.Length > 200)
                {
                    violationReason = violationReason.Substring(0, 200);
                }
                string parkingRuleName = (string)record.Fields[FIELD_PARKINGRULENAME];
                if (!String.IsNullOrEmpty(parkingRuleName) && parkingRuleName.Length > 200)
                {
                    parkingRuleName = parkingRuleName.Substring(0, 200);
                }
                hitInfo.Custom1 = violationReason;
                hitInfo.Custom2 = parkingRuleName;

                // The full document markup travels with the hit as raw data, just as in the other
                // builders.
                hitInfo.rawData = record.RecordContent;

                //Because the Violation Entrance read does not match the VehicleHit Structure,
                //a mapping method is used to to convert from one object to the other
                hitInfo.reads = new VehicleHitReadInfo[] { ParseEntranceReadFromXML((string)record.Fields[FIELD_ENTRANCEREAD], zoneName) };
                

                // The camera filter runs over the single entrance read.
                foreach (VehicleHitReadInfo vehicleHitReadInfo in hitInfo.reads)
                {
                    foreach (string ignore_camera in ignore_cameras)
                    {
                        if (!String.IsNullOrEmpty(vehicleHitReadInfo.sharpName)
                            && !String.IsNullOrEmpty(ignore_camera)
                            && vehicleHitReadInfo.sharpName.Trim().ToUpper().Equals(ignore_camera.Trim().ToUpper())
                            )
                        {
                            return null;
                        }
                    }
                }

                return hitInfo;
            }
            catch (Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Violation", ex);
                return null;
            }            
        }


        /// <summary>
        /// Parses one Read element out of a fragment into a VehicleHitReadInfo. The fragment is
        /// wrapped in &lt;root&gt; so that text holding several sibling elements, or a whole
        /// document without its declaration, still loads. The first Read child of root is used, and
        /// a fragment with no Read element causes a NullReferenceException at the first check.
        /// </summary>
        public static VehicleHitReadInfo ParseReadFromXML(string xml, string zoneName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml("<root>" + xml + "</root>");
            XmlNode readNode = xDoc["root"][FIELD_READ];

            // Plate, Date and Time must be present and non-empty, while SharpName, the three
            // images and IsHit only need to exist and may be empty.
            if (readNode[FIELD_PLATE] == null || String.IsNullOrEmpty(readNode[FIELD_PLATE].InnerText))
            {
                throw new Exception("Invalid vehicle read: Plate not present or null");
            }
            if (readNode[FIELD_DATE] == null || String.IsNullOrEmpty(readNode[FIELD_DATE].InnerText))
            {
                throw new Exception("Invalid vehicle read: Date not present or null");
            }
            if (readNode[FIELD_TIME] == null || String.IsNullOrEmpty(readNode[FIELD_TIME].InnerText))
            {
                throw new Exception("Invalid vehicle read: Time not present or null");
            }
            if (readNode[FIELD_SHARP_NAME] == null)
            {
                throw new Exception("Invalid vehicle read: SharpName not present or null");
            }
            if (readNode[FIELD_PLATE_IMAGE] == null)
            {
                throw new Exception("Invalid vehicle read: PlateImage not present or null");
            }
            if (readNode[FIELD_CONTEXT_IMAGE] == null)
            {
                throw new Exception("Invalid vehicle read: ContextImage not present or null");
            }
            if (readNode[FIELD_OVERVIEW_IMAGE] == null)
            {
                throw new Exception("Invalid vehicle read: OverviewImage not present or null");
            }
            if (readNode[FIELD_IS_HIT] == null)
            {
                throw new Exception("Invalid vehicle read: IsHit not present or null");
            }

            // Each axis needs a DMS or a decimal form, but the conversion below needs a matching
            // pair of the same form.
            if (readNode[FIELD_LATITUDE_DMS] == null && readNode[FIELD_LATITUDE] == null)
            {
                throw new Exception("Invalid vehicle read: LatitudeDMS or Latitude must be present");
            }

            if (readNode[FIELD_LONGITUDE_DMS] == null && readNode[FIELD_LONGITUDE] == null)
            {
                throw new Exception("Invalid vehicle read: LongitudeDMS or Longitude must be present");
            }


            VehicleHitReadInfo read = new VehicleHitReadInfo();
            // VehicleID and State are dereferenced without a presence check, so a read that lacks
            // either element throws here.
            read.guid = readNode[FIELD_VEHICLE_ID].InnerText; //Vehicle Id - will be used as guid
            read.PlateNumber = readNode[FIELD_PLATE].InnerText;
            read.stateCode = readNode[FIELD_STATE].InnerText;
            // SharpName is upper-cased and cut to 25 characters. When it is empty, sharpName is
            // left unassigned.
            string sharpname = readNode[FIELD_SHARP_NAME] != null ? readNode[FIELD_SHARP_NAME].InnerText : null;
            if (!String.IsNullOrEmpty(sharpname))
            {
                sharpname = sharpname.ToUpper();
                if (sharpname.Length > 25)
                {
                    sharpname = sharpname.Substring(0, 25);
                }
                read.sharpName = sharpname;
            }
            // PatrollerName becomes vehiclename. When it is missing or empty, the processed
            // SharpName text is used instead, which may itself be empty.
            string vehiclename = readNode[FIELD_PATROLLER_NAME] != null ? readNode[FIELD_PATROLLER_NAME].InnerText : null;
            if (!String.IsNullOrEmpty(vehiclename))
            {
                vehiclename = vehiclename.ToUpper();
                if (vehiclename.Length > 25)
                {
                    vehiclename = vehiclename.Substring(0, 25);
                }
                read.vehiclename = vehiclename;
            }
            else
            {
                read.vehiclename = sharpname;
            }

            // UserName follows the same rule, falling back to the processed SharpName text.
            string username = readNode[FIELD_USER_NAME] != null ? readNode[FIELD_USER_NAME].InnerText : null;
            if (!String.IsNullOrEmpty(username))
            {
                username = username.ToUpper();
                if (username.Length > 25)
                {
                    username = username.Substring(0, 25);
                }

                read.username = username;
            }
            else
            {
                read.username = sharpname;
            }

            // Combines the dates the same way as the hit dates: the day from Date, the time of day
            // from Time, and no sub-second part.
            DateTime date = DateTime.Parse(readNode[FIELD_DATE].InnerText);
            DateTime time = DateTime.Parse(readNode[FIELD_TIME].InnerText);
            read.readDate = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
            // Decimal Latitude and Longitude take precedence over DMS when both pairs exist. gpsX
            // holds the longitude and gpsY the latitude.
            if (readNode[FIELD_LATITUDE] != null && readNode[FIELD_LONGITUDE] != null)
            {
                //If the coordinate cannot be parsed, using a 0 value
                string sLongitude = readNode[FIELD_LONGITUDE].InnerText;
                // A value that fails to parse, such as "n/a", becomes 0 instead of failing the
                // read, and parsing uses the current culture.
                decimal decimalValue = 0.0M;
                if (Decimal.TryParse(sLongitude, out decimalValue))
                {
                    read.gpsX = decimal.Parse(sLongitude);
                }
                else
                {
                    read.gpsX = 0;
                }
                //If the coordinate cannot be parsed, using a 0 value
                string sLatitude = readNode[FIELD_LATITUDE].InnerText;
                // The latitude gets the same parse-or-zero treatment.
                decimalValue = 0.0M;
                if (Decimal.TryParse(sLatitude, out decimalValue))
                {
                    read.gpsY = decimal.Parse(sLatitude);
                }
                else
                {
                    read.gpsY = 0;
                }
            }
            else if (readNode[FIELD_LATITUDE_DMS] != null && readNode[FIELD_LONGITUDE_DMS] != null)
            {
                //Given latitude and longitude in DMS 'W77.5 36 48' Save in Decimal, negative for W and S
                decimal x_deg = 0;
                // Taking the example format above, "W77.5 36 48" loses its letter and splits on
                // single spaces into 77.5, 36 and 48. These sum to 77.5 + 0.6 + 0.01333, about
                // 78.1133, and the W letter turns that into -78.1133. Fewer than three parts, or a
                // double space, makes the index or Parse throw.
                decimal x_min = 0;
                decimal x_sec = 0;

                string[] longitude = readNode[FIELD_LONGITUDE_DMS].InnerText.Substring(1).Split(' ');
                x_deg = decimal.Parse(longitude[0]);
                x_min = decimal.Parse(longitude[1]) / 60;
                x_sec = decimal.Parse(longitude[2]) / 3600;
                // A negative degree value is taken as its magnitude, the minutes and seconds are
                // added, and the sum is negated, so -77 36 0 gives -77.6.
                read.gpsX = x_deg < 0 ? 0 - ((x_deg *= -1) + x_min + x_sec) : x_deg + x_min + x_sec;
                // The hemisphere letter can only force a negative sign. Any other first character,
                // E included, leaves the computed sign unchanged.
                if (char.ToUpper(readNode[FIELD_LONGITUDE_DMS].InnerText[0]) == 'W') read.gpsX = -Math.Abs(read.gpsX);

                decimal y_deg = 0;
                decimal y_min = 0;
                decimal y_sec = 0;
                // The latitude follows the same steps, with S as the letter that forces a negative
                // sign.
                string[] latitude = readNode[FIELD_LATITUDE_DMS].InnerText.Substring(1).Split(' ');
                y_deg = decimal.Parse(latitude[0]);
                y_min = decimal.Parse(latitude[1]) / 60;
                y_sec = decimal.Parse(latitude[2]) / 3600;
                read.gpsY = y_deg < 0 ? 0 - ((y_deg *= -1) + y_min + y_sec) : y_deg + y_min + y_sec;
                if (char.ToUpper(readNode[FIELD_LATITUDE_DMS].InnerText[0]) == 'S') read.gpsY = -Math.Abs(read.gpsY);
            }
            else
            {
                // Reached only when the forms are mismatched, for example Latitude with
                // LongitudeDMS, and both coordinates then become 0.
                read.gpsX = 0;
                read.gpsY = 0;
            }
            // An attachment is added only for a non-empty image, in plate, context, overview
            // order, so the array holds zero to three items.
            List<VehicleHitReadAttachmentInfo> attachments = new List<VehicleHitReadAttachmentInfo>();
            if (!String.IsNullOrEmpty(readNode[FIELD_PLATE_IMAGE].InnerText))
                attachments.Add(new VehicleHitReadAttachmentInfo("VEHICLE_HIT_PLATE_IMAGE", readNode[FIELD_PLATE_IMAGE].InnerText));
            if (!String.IsNullOrEmpty(readNode[FIELD_CONTEXT_IMAGE].InnerText))
                attachments.Add(new VehicleHitReadAttachmentInfo("VEHICLE_HIT_CONTEXT_IMAGE", readNode[FIELD_CONTEXT_IMAGE].InnerText));
            if (!String.IsNullOrEmpty(readNode[FIELD_OVERVIEW_IMAGE].InnerText))
                attachments.Add(new VehicleHitReadAttachmentInfo("VEHICLE_HIT_OVERVIEW_IMAGE", readNode[FIELD_OVERVIEW_IMAGE].InnerText));
            read.attachments = attachments.ToArray();

            //Please note that hotlists do not have this field
            if (String.IsNullOrEmpty(zoneName) && readNode[FIELD_PARKING_LOT] != null && !String.IsNullOrEmpty(readNode[FIELD_PARKING_LOT].InnerText))
            {                
                // Fills the zone only when the caller passed none, so for bare Read files and for
                // hits with an empty zone the read's ParkingLot is the only source.
                zoneName = readNode[FIELD_PARKING_LOT].InnerText;
            }
            
            // A zone from the caller is already shortened, so this step mainly affects a zone
            // taken from the read's ParkingLot.
            if (zoneName != null)
            {
                zoneName = zoneName.ToUpper();
                if (zoneName.Length > 25)
                {
                    zoneName = zoneName.Substring(0, 25);
                }
            }
            read.zoneName = zoneName;

            return read;
        }


        /// <summary>
        /// Maps the entrance read of an in-lot violation onto VehicleHitReadInfo. The caller passes
        /// the InnerXml of the EntranceRead element, so the children are wrapped back into
        /// EntranceRead inside root before any lookup.
        /// </summary>
        public static VehicleHitReadInfo ParseEntranceReadFromXML(string xml, string zoneName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml("<root><EntranceRead>" + xml + "</EntranceRead></root>");
            XmlNode readNode = xDoc["root"][FIELD_ENTRANCEREAD];

            // The zone is checked first, so an empty zone rejects the read even when the read
            // itself is complete.
            if (String.IsNullOrEmpty(zoneName))
            {
                throw new Exception("Invalid vehicle read: zone name not present or null");
            }
            // PlateNumber and ReadTimestampUtc must be non-empty, while DeviceId, LprImage and
            // ReadId only need to exist.
            if (readNode[FIELD_PLATENUMBER] == null || String.IsNullOrEmpty(readNode[FIELD_PLATENUMBER].InnerText))
            {
                throw new Exception("Invalid vehicle read: PlateNumber not present or null");
            }
            if (readNode[FIELD_READTIMESTAMPUTC] == null || String.IsNullOrEmpty(readNode[FIELD_READTIMESTAMPUTC].InnerText))
            {
                throw new Exception("Invalid vehicle read: ReadTimestampUtc not present or null");
            }
            if (readNode[FIELD_DEVICEID] == null)
            {
                throw new Exception("Invalid vehicle read: DeviceId not present or null");
            }
            if (readNode[FIELD_LPRIMAGE] == null)
            {
                throw new Exception("Invalid vehicle read: LprImage not present or null");
            }
            if (readNode[FIELD_READID] == null)
            {
                throw new Exception("Invalid vehicle read: ReadId not present or null");
            }

            VehicleHitReadInfo read = new VehicleHitReadInfo();
            read.guid = readNode[FIELD_READID].InnerText; 
            read.PlateNumber = readNode[FIELD_PLATENUMBER].InnerText;
            // PlateState has no presence check, so a read that lacks it throws here.
            read.stateCode = readNode[FIELD_PLATESTATE].InnerText;
          
            // Both names are set to empty strings, and this method does not assign sharpName,
            // which the ignore-camera filter in ParseViolationFromRecord compares.
            read.vehiclename = "";
            read.username = "";
            string timestamp = readNode[FIELD_READTIMESTAMPUTC].InnerText;
            // The read time gets the same UTC-to-local conversion as the violation timestamp.
            read.readDate = DateTimeOffset.Parse(timestamp).LocalDateTime;            
            //No GPS for EntranceRead, using a 0 value
            read.gpsX = 0;            
            read.gpsY = 0;
          
            // LprImage becomes the plate image, and an optional ContextImage is the only other
            // attachment, so the array holds zero to two items.
            List<VehicleHitReadAttachmentInfo> attachments = new List<VehicleHitReadAttachmentInfo>();
            if (!String.IsNullOrEmpty(readNode[FIELD_LPRIMAGE].InnerText))
                attachments.Add(new VehicleHitReadAttachmentInfo("VEHICLE_HIT_PLATE_IMAGE", readNode[FIELD_LPRIMAGE].InnerText));
            if (readNode[FIELD_CONTEXT_IMAGE] != null && !String.IsNullOrEmpty(readNode[FIELD_CONTEXT_IMAGE].InnerText))
                attachments.Add(new VehicleHitReadAttachmentInfo("VEHICLE_HIT_CONTEXT_IMAGE", readNode[FIELD_CONTEXT_IMAGE].InnerText));
            read.attachments = attachments.ToArray();
                        
            // A zone already processed by ParseViolationFromRecord passes through unchanged, while
            // a zone from another caller is upper-cased and shortened here.
            if (zoneName != null)
            {
                zoneName = zoneName.ToUpper();
                if (zoneName.Length > 25)
                {
                    zoneName = zoneName.Substring(0, 25);
                }
            }
            read.zoneName = zoneName;

            return read;
        }

        protected static bool HasValue(Record record, string field_name)
        {
            // Returns true only when the key exists, its value is not null and, for a string, the
            // value is not empty. A DateTime or other non-string value always counts as a value.
            // "" gives false, but " " gives true because whitespace is not trimmed.
            return record.Fields.ContainsKey(field_name)
                && record.Fields[field_name] != null
                && (!(record.Fields[field_name] is string)
                || (string)record.Fields[field_name] != string.Empty);
        }
    }

}
