/*
 * Turns one exported XML file into hit, vehicle read or occupancy objects. ParseFile strips XML
 * declarations from the file, loads the rest, and ParseRecordFromXML flattens the root's child
 * elements into a Record whose Fields are keyed by element name. The root element's name then
 * picks a record-specific method, which checks required fields, builds a VehicleHitInfo with a
 * one-letter type code, and turns each embedded read fragment into a VehicleHitReadInfo through
 * ParseReadFromXML or ParseEntranceReadFromXML. A hit comes back as null when any of its reads has
 * a camera name listed in the static ignore_cameras, which ParseFile refreshes from
 * MainService.ignore_camera before each parse.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System;

using VALNERA.Logging;

using AlsaNix.Data;
using AlsaNix.Data.Genetec;
using AlsaNix.Data.Parsing;

namespace AlsaNix.Parsing
{
    public class GenetecParsing
    {
        /// <summary>
        /// Camera names whose reads cause a whole hit to be dropped. The field is static and shared
        /// by all calls; ParseFile only replaces it when MainService.ignore_camera is non-empty, so
        /// an empty setting keeps whatever list an earlier call stored.
        /// </summary>
        static string[] ignore_cameras = new string[0];
        #region [CLASS FIELDS]

        /// <summary>
        /// Element names used by the violation export and its entrance read, looked up in
        /// Record.Fields or under the EntranceRead node.
        /// </summary>
        protected const string FIELD_TIMESTAMPUTC = "TimestampUtc";
        protected const string FIELD_PARKINGZONENAME = "ParkingZoneName";
        protected const string FIELD_VIOLATIONREASON = "ViolationReason";
        protected const string FIELD_PARKINGRULENAME = "ParkingRuleName";
        protected const string FIELD_ENTRANCEREAD = "EntranceRead";

        protected const string FIELD_PLATENUMBER = "PlateNumber";
        protected const string FIELD_READTIMESTAMPUTC = "ReadTimestampUtc";
        protected const string FIELD_DEVICEID = "DeviceId";
        protected const string FIELD_LPRIMAGE = "LprImage";
        protected const string FIELD_READID = "ReadId";
        protected const string FIELD_PLATESTATE = "PlateState";
        protected const string FIELD_UNITID = "UnitId";

        /// <summary>
        /// Element names in an occupancy export. FIELD_OCCUPANCYZONENAME has the same text as
        /// FIELD_PARKINGZONENAME, so the switch in ParseOccupancyFromRecord matches the same
        /// element the violation code reads.
        /// </summary>
        protected const string FIELD_OCCUPANCIES = "ParkingOccupancies";
        protected const string FIELD_OCCUPANCY = "Occupancy";
        protected const string FIELD_OCCUPANCYZONENAME = "ParkingZoneName";
        protected const string FIELD_ZONEID = "ParkingZoneId";
        protected const string FIELD_CAPACITY = "Capacity";
        protected const string FIELD_VEHICLES = "Vehicles";
        protected const string FIELD_VIOLATIONS = "Violations";
        #region [COMMON]
        /// <summary>
        /// Required in every hit type except violations; its text becomes VehicleHitInfo.Custom1.
        /// </summary>
        protected const string FIELD_USER_ACTION = "UserAction";
        #region [READ]
        /// <summary>
        /// Both the root element name of a bare read export and the element ParseReadFromXML looks
        /// for inside a read fragment.
        /// </summary>
        protected const string FIELD_READ = "Read";

        #endregion
        #region [HIT]
        /// <summary>
        /// Element names shared by hit records and by the Read element inside them; Date and Time
        /// are turned into DateTime values by ParseRecordFromXML when they sit directly under the
        /// root.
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
        protected const string FIELD_LATITUDE_DMS = "LatitudeDMS";
        protected const string FIELD_LONGITUDE_DMS = "LongitudeDMS";
        protected const string FIELD_LATITUDE = "Latitude";
        protected const string FIELD_LONGITUDE = "Longitude";
        protected const string FIELD_STATE = "State";
        protected const string FIELD_PARKING_LOT = "ParkingLot";

        /// <summary>
        /// Hotlist-only fields; the category becomes Custom2 and the matched plate is only required
        /// to exist.
        /// </summary>
        private const string FIELD_HOTLIST_CATEGORY = "HotlistCategory";
        private const string FIELD_MATCHED_PLATE = "MatchedPlate";

        /// <summary>
        /// Vehicle holds the read of a hotlist hit, while ZoneName, FirstRead and LastRead belong
        /// to overtime hits.
        /// </summary>
        private const string FIELD_VEHICLE = "Vehicle";
        private const string FIELD_ZONE_NAME = "ZoneName";
        private const string FIELD_FIRST_READ = "FirstRead";
        private const string FIELD_LAST_READ = "LastRead";

        /// <summary>
        /// Name is a fallback zone source for permit hits; FirstVehicle/SecondVehicle carry the two
        /// reads of a shared permit hit and Hit the single read of a permit hit.
        /// </summary>
        private const string FIELD_NAME = "Name";
        private const string FIELD_FIRST_VEHICLE = "FirstVehicle";
        private const string FIELD_SECOND_VEHICLE = "SecondVehicle";
        private const string FIELD_HIT = "Hit";

        #endregion
        #endregion

        #endregion

        #region [PARSE METHODS]

        /// <summary>
        /// Reads one export file and returns a different type for each root element: VehicleHitInfo
        /// for hits and violations, VehicleHitReadInfo for a bare Read, and Occupancy[] for an
        /// occupancy export. It returns null when a hit is dropped because one of its reads came
        /// from an ignored camera. It also returns null if SOLRAZOError.Throw returns after a failure.
        /// </summary>
        public static object ParseFile(System.IO.FileInfo file, int? version)
        {
			try
			{
                // Semicolon-separated; empty pieces from a trailing or doubled ';' are kept but
                // never match, since the comparison loops skip empty entries.
                if (!string.IsNullOrEmpty(MainService.ignore_camera))
                {
                    ignore_cameras = MainService.ignore_camera.Split(';');
                }

                // The file is rebuilt line by line so every XML declaration can be removed before
                // loading, wherever it appears.
                System.Text.StringBuilder documentBuilder = new System.Text.StringBuilder();
				using (System.IO.StreamReader reader = new System.IO.StreamReader(file.FullName))
				{
					string temp;
					while ((temp = reader.ReadLine()) != null)
					{
						// Everything on the line up to and including the closing "?>" of a
						// declaration is cut, so "<?xml version=\"1.0\"?><Hotlist>" becomes
						// "<Hotlist>". Any further declaration on the same line stays and is not
						// removed here.
						int index = temp.IndexOf("<?xml", StringComparison.OrdinalIgnoreCase);
						if (index >= 0)
						{
							int endIndex = temp.IndexOf("?>", index);
							// With no "?>" on the same line the line is kept whole, declaration
							// included, and loading will usually fail.
							if (endIndex >= 0)
							{
								temp = temp.Substring(endIndex + "?>".Length);
							}
						}
						// Lines are appended without a separator, so line breaks vanish; text
						// split across lines is joined directly, which can merge two words in
						// element text.
						documentBuilder.Append(temp);
					}
				}
				System.Xml.XmlDocument document = new System.Xml.XmlDocument();
				document.Load(new System.IO.StringReader(documentBuilder.ToString()));

				// The record is built before the root name is checked, so an unsupported root
				// still goes through the flattening step before the NotSupportedException.
				AlsaNix.Data.Parsing.Record record = ParseRecordFromXML(document);

				switch (document.DocumentElement.Name)
				{
					case "Hotlist":
						return ParseHotlistHitFromRecord(record);
					case "SharedPermitHit":
						return ParseSharedPermitHitFromRecord(record);
					case "PermitHit":
						return ParsePermitHitFromRecord(record);
					case FIELD_READ:
						// A bare read gets the whole document text and an empty zone name, so
						// ParseReadFromXML takes the zone from the read's own ParkingLot element,
						// if any.
						return ParseReadFromXML(record.RecordContent, string.Empty);
					case "InLotViolation":
						// Only violations use the version argument; it decides between the "H" and
						// "V" type codes.
						return ParseViolationFromRecord(record, version);
					case "OvertimeHit":
						return ParseOvertimeHitFromRecord(record);
					case "OccupancyExport":
						return ParseOccupancyFromRecord(record);
					default:
						// Thrown inside the try, so an unknown root also ends in
						// SOLRAZOError.Throw and a null result.
						throw new System.NotSupportedException("Unsupported record type: " + document.DocumentElement.Name);
				}
			}
			catch (Exception ex)
			{
				SOLRAZOError.Throw("Error parsing record", ex);
				return null;
			}

        }

        #region [PARSE GENERIC]

        /// <summary>
        /// Flattens only the root's direct children: each becomes one entry keyed by its element
        /// name, and deeper structure stays as an XML string for later parsing. RecordContent keeps
        /// the full document text without the stripped declarations, and ParsedSuccessfully is
        /// always set, because any failure throws before that point.
        /// </summary>
        public static AlsaNix.Data.Parsing.Record ParseRecordFromXML(System.Xml.XmlDocument document)
        {
            AlsaNix.Data.Parsing.Record record = new Record();
            record.RecordContent = document.InnerXml;
            foreach (System.Xml.XmlNode node in document.DocumentElement.ChildNodes)
            {
                // Date and Time are stored as DateTime rather than text, parsed with the current
                // culture; the hit parsers later cast them straight back to DateTime and combine
                // the two.
                if (node.Name == FIELD_DATE || node.Name == FIELD_TIME)
                {
                    record.Fields.Add(node.Name, System.DateTime.Parse(node.InnerText));
                }
                else if (node.HasChildNodes)
                {
                    // A repeated element name replaces the earlier value, so the last occurrence
                    // wins.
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

            record.ParsedSuccessfully = true;
            return record;
        }

        #endregion

        #region [HIT]

        #region [HOTLIST HIT]

        /// <summary>
        /// Builds a hotlist hit of type "H" with a single read taken from the Vehicle element. Date
        /// and Time are combined into hitDate, UserAction and HotlistCategory go to Custom1 and
        /// Custom2, and ParkingLot, when present, becomes the zone name for the read.
        /// </summary>
        private static AlsaNix.Data.Genetec.VehicleHitInfo ParseHotlistHitFromRecord(AlsaNix.Data.Parsing.Record record)
        {
            // HitID alone must be non-empty. The other checks pass as soon as the key exists,
            // because HasValue is only true when ContainsKey is, so an empty element still
            // satisfies them.
            if (!HasValue(record, FIELD_HIT_ID))
            {
                throw new System.Exception("HitID (guid) is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_DATE) || HasValue(record, FIELD_DATE)))
            {
                throw new System.Exception("Date is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_TIME) || HasValue(record, FIELD_TIME)))
            {
                throw new System.Exception("Time is not present");
            }
            // These missing-field exceptions are raised before the try, so they reach ParseFile's
            // catch, not this method's.
            if (!(record.Fields.ContainsKey(FIELD_USER_ACTION) || HasValue(record, FIELD_USER_ACTION)))
            {
                throw new System.Exception("User Action not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_HOTLIST_CATEGORY) || HasValue(record, FIELD_HOTLIST_CATEGORY)))
            {
                throw new System.Exception("Hotlist Category not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_MATCHED_PLATE) || HasValue(record, FIELD_MATCHED_PLATE)))
            {
                throw new System.Exception("Matched Plate not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_VEHICLE) || HasValue(record, FIELD_VEHICLE)))
            {
                throw new System.Exception("Vehicle not present");
            }

            try
            {
                AlsaNix.Data.Genetec.VehicleHitInfo hit = new AlsaNix.Data.Genetec.VehicleHitInfo();
                hit.hittype = "H";
                hit.guid = (string)record.Fields[FIELD_HIT_ID];

                // Both values were stored as DateTime by ParseRecordFromXML, so the casts hold;
                // the date comes from Date and the clock time from Time, with milliseconds
                // dropped, so a Time of 14:05:09.750 gives 14:05:09.
                System.DateTime d = (System.DateTime)record.Fields[FIELD_DATE];
                System.DateTime t = (System.DateTime)record.Fields[FIELD_TIME];
                hit.hitDate = new System.DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);
                hit.rawData = record.RecordContent;

                // Optional; without the element rejectReason keeps the default of VehicleHitInfo.
                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hit.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }

                string parkingLot = string.Empty;
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    parkingLot = (string)record.Fields[FIELD_PARKING_LOT];
                }

                // The zone name is upper-cased and cut to 100 characters; ParseReadFromXML applies
                // the same rule, so a 120-character lot name arrives as its first 100 characters
                // either way.
                if (parkingLot != null)
                {
                    parkingLot = parkingLot.ToUpper();
                    if (parkingLot.Length > 100)
                    {
                        parkingLot = parkingLot.Substring(0, 100);
                    }
                }

                hit.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                hit.Custom2 = (string)record.Fields[FIELD_HOTLIST_CATEGORY];

                // Passing an empty parkingLot makes ParseReadFromXML fall back to the ParkingLot
                // element inside the read.
                hit.reads = new AlsaNix.Data.Genetec.VehicleHitReadInfo[]
                {
                        ParseReadFromXML((string)record.Fields[FIELD_VEHICLE], parkingLot)
                };

                // sharpName was already upper-cased and cut to 25 characters by ParseReadFromXML,
                // and the comparison trims and upper-cases both sides, so "cam1 " in the list
                // matches a read from "CAM1". An ignore entry longer than 25 characters after
                // trimming can never match.
                foreach (VehicleHitReadInfo read in hit.reads)
                {
                    foreach (var ignoreCam in ignore_cameras)
                    {
                        if (!string.IsNullOrEmpty(read.sharpName) 
                            && !string.IsNullOrEmpty(ignoreCam) 
                            && read.sharpName.Trim().ToUpper().Equals(ignoreCam.Trim().ToUpper()))
                        {
                            // A null return tells ParseFile's caller that the hit was filtered,
                            // not that it failed.
                            return null;
                        }
                    }
                }

                return hit;
            }
            catch (System.Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Hotlist Hit", ex);
                return null;
            }
        }

        #endregion
        #region [OVERTIME HIT]

        /// <summary>
        /// Builds an overtime hit of type "O" from two reads, FirstRead and LastRead, that share
        /// one zone name. Custom2 is always empty; otherwise it follows the hotlist method step for
        /// step.
        /// </summary>
        private static AlsaNix.Data.Genetec.VehicleHitInfo ParseOvertimeHitFromRecord(AlsaNix.Data.Parsing.Record record)
        {
            if (!HasValue(record, FIELD_HIT_ID))
            {
                throw new System.Exception("HitID (guid) is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_DATE) || HasValue(record, FIELD_DATE)))
            {
                throw new System.Exception("Date is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_TIME) || HasValue(record, FIELD_TIME)))
            {
                throw new System.Exception("Time is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_USER_ACTION) || HasValue(record, FIELD_USER_ACTION)))
            {
                throw new System.Exception("User Action not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_ZONE_NAME) || HasValue(record, FIELD_ZONE_NAME)))
            {
                throw new System.Exception("Zone Name not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_FIRST_READ) || HasValue(record, FIELD_FIRST_READ)))
            {
                throw new System.Exception("First Read field not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_LAST_READ) || HasValue(record, FIELD_LAST_READ)))
            {
                throw new System.Exception("Last Read field not present");
            }

            try
            {
                AlsaNix.Data.Genetec.VehicleHitInfo hit = new AlsaNix.Data.Genetec.VehicleHitInfo();
                hit.hittype = "O";
                hit.guid = (string)record.Fields[FIELD_HIT_ID];

                System.DateTime d = (System.DateTime)record.Fields[FIELD_DATE];
                System.DateTime t = (System.DateTime)record.Fields[FIELD_TIME];
                hit.hitDate = new System.DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);
                hit.rawData = record.RecordContent;

                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hit.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }

                // ZoneName is read first and ParkingLot, when present, overrides it, so ParkingLot
                // wins when both exist.
                string parkingLot = string.Empty;
                if (record.Fields.ContainsKey(FIELD_ZONE_NAME))
                {
                    parkingLot = (string)record.Fields[FIELD_ZONE_NAME];
                }
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    parkingLot = (string)record.Fields[FIELD_PARKING_LOT];
                }

                if (parkingLot != null)
                {
                    parkingLot = parkingLot.ToUpper();
                    if (parkingLot.Length > 100)
                    {
                        parkingLot = parkingLot.Substring(0, 100);
                    }
                }

                hit.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                hit.Custom2 = "";

                // Both reads get the same zone name. If either read fails its checks the whole hit
                // fails and this method's catch handles it.
                hit.reads = new AlsaNix.Data.Genetec.VehicleHitReadInfo[]
                {
                        ParseReadFromXML((string)record.Fields[FIELD_FIRST_READ], parkingLot),
                        ParseReadFromXML((string)record.Fields[FIELD_LAST_READ], parkingLot)
                };
                // One ignored camera on either read drops the whole overtime hit.
                foreach (VehicleHitReadInfo read in hit.reads)
                {
                    foreach (var ignoreCam in ignore_cameras)
                    {
                        if (!string.IsNullOrEmpty(read.sharpName) 
                            && !string.IsNullOrEmpty(ignoreCam) 
                            && read.sharpName.Trim().ToUpper().Equals(ignoreCam.Trim().ToUpper()))
                        {
                            return null;
                        }
                    }
                }

                return hit;
            }
            catch (System.Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Overtime Hit", ex);
                return null;
            }
        }

        #endregion
        #region [PERMIT HIT]

        /// <summary>
        /// Builds a permit hit of type "P" with a single read from the Hit element. The zone comes
        /// from ParkingLot, or from Name when ParkingLot is absent.
        /// </summary>
        private static AlsaNix.Data.Genetec.VehicleHitInfo ParsePermitHitFromRecord(AlsaNix.Data.Parsing.Record record)
        {
            if (!HasValue(record, FIELD_HIT_ID))
            {
                throw new System.Exception("HitID (guid) is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_DATE) || HasValue(record, FIELD_DATE)))
            {
                throw new System.Exception("Date is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_TIME) || HasValue(record, FIELD_TIME)))
            {
                throw new System.Exception("Time is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_USER_ACTION) || HasValue(record, FIELD_USER_ACTION)))
            {
                throw new System.Exception("User Action not present");
            }
            // At least one of Name and ParkingLot must exist as a key; the exception fires only
            // when both are missing.
            if (!(record.Fields.ContainsKey(FIELD_NAME) || HasValue(record, FIELD_NAME)) &&
                !(record.Fields.ContainsKey(FIELD_PARKING_LOT) || HasValue(record, FIELD_PARKING_LOT)))
            {
                throw new System.Exception("Name or Parking Lot not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_HIT) || HasValue(record, FIELD_HIT)))
            {
                throw new System.Exception("Hit field not present");
            }

            try
            {
                AlsaNix.Data.Genetec.VehicleHitInfo hit = new AlsaNix.Data.Genetec.VehicleHitInfo();
                hit.hittype = "P";
                hit.guid = (string)record.Fields[FIELD_HIT_ID];

                System.DateTime d = (System.DateTime)record.Fields[FIELD_DATE];
                System.DateTime t = (System.DateTime)record.Fields[FIELD_TIME];
                hit.hitDate = new System.DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);
                hit.rawData = record.RecordContent;

                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hit.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }

                // Name first, then ParkingLot overrides it, matching the order used for shared
                // permit hits.
                string parkingLot = string.Empty;
                if (record.Fields.ContainsKey(FIELD_NAME))
                {
                    parkingLot = (string)record.Fields[FIELD_NAME];
                }
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    parkingLot = (string)record.Fields[FIELD_PARKING_LOT];
                }

                if (parkingLot != null)
                {
                    parkingLot = parkingLot.ToUpper();
                    if (parkingLot.Length > 100)
                    {
                        parkingLot = parkingLot.Substring(0, 100);
                    }
                }

                hit.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                hit.Custom2 = "";

                hit.reads = new AlsaNix.Data.Genetec.VehicleHitReadInfo[]
                {
                        ParseReadFromXML((string)record.Fields[FIELD_HIT], parkingLot)
                };
                foreach (VehicleHitReadInfo read in hit.reads)
                {
                    foreach (var ignoreCam in ignore_cameras)
                    {
                        if (!string.IsNullOrEmpty(read.sharpName) 
                            && !string.IsNullOrEmpty(ignoreCam) 
                            && read.sharpName.Trim().ToUpper().Equals(ignoreCam.Trim().ToUpper()))
                        {
                            return null;
                        }
                    }
                }
                return hit;
            }
            catch (System.Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Permit Hit", ex);
                return null;
            }
        }

        #endregion
        #region [SHARED PERMIT HIT]

        /// <summary>
        /// Builds a shared permit hit of type "S" from the reads in FirstVehicle and SecondVehicle.
        /// Name and ParkingLot are optional here; with neither, each read falls back to its own
        /// ParkingLot element.
        /// </summary>
        private static AlsaNix.Data.Genetec.VehicleHitInfo ParseSharedPermitHitFromRecord(AlsaNix.Data.Parsing.Record record)
        {
            if (!HasValue(record, FIELD_HIT_ID))
            {
                throw new System.Exception("HitID (guid) is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_DATE) || HasValue(record, FIELD_DATE)))
            {
                throw new System.Exception("Date is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_TIME) || HasValue(record, FIELD_TIME)))
            {
                throw new System.Exception("Time is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_USER_ACTION) || HasValue(record, FIELD_USER_ACTION)))
            {
                throw new System.Exception("User Action not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_FIRST_VEHICLE) || HasValue(record, FIELD_FIRST_VEHICLE)))
            {
                throw new System.Exception("First Vehicle not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_SECOND_VEHICLE) || HasValue(record, FIELD_SECOND_VEHICLE)))
            {
                throw new System.Exception("Second Vehicle not present");
            }

            try
            {
                AlsaNix.Data.Genetec.VehicleHitInfo hit = new AlsaNix.Data.Genetec.VehicleHitInfo();
                hit.hittype = "S";
                hit.guid = (string)record.Fields[FIELD_HIT_ID];

                System.DateTime d = (System.DateTime)record.Fields[FIELD_DATE];
                System.DateTime t = (System.DateTime)record.Fields[FIELD_TIME];
                hit.hitDate = new System.DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);
                hit.rawData = record.RecordContent;

                if (record.Fields.ContainsKey(FIELD_REJECT_REASON))
                {
                    hit.rejectReason = (string)record.Fields[FIELD_REJECT_REASON];
                }

                string parkingLot = string.Empty;
                if (record.Fields.ContainsKey(FIELD_NAME))
                {
                    parkingLot = (string)record.Fields[FIELD_NAME];
                }
                if (record.Fields.ContainsKey(FIELD_PARKING_LOT))
                {
                    parkingLot = (string)record.Fields[FIELD_PARKING_LOT];
                }

                if (parkingLot != null)
                {
                    parkingLot = parkingLot.ToUpper();
                    if (parkingLot.Length > 100)
                    {
                        parkingLot = parkingLot.Substring(0, 100);
                    }
                }

                hit.Custom1 = (string)record.Fields[FIELD_USER_ACTION];
                hit.Custom2 = "";

                // Each of the two vehicles becomes one read, in document order: the first vehicle
                // at index 0 and the second at index 1.
                hit.reads = new AlsaNix.Data.Genetec.VehicleHitReadInfo[]
                {
                        ParseReadFromXML((string)record.Fields[FIELD_FIRST_VEHICLE], parkingLot),
                        ParseReadFromXML((string)record.Fields[FIELD_SECOND_VEHICLE], parkingLot)
                };
                foreach (VehicleHitReadInfo read in hit.reads)
                {
                    foreach (var ignoreCam in ignore_cameras)
                    {
                        if (!string.IsNullOrEmpty(read.sharpName) 
                            && !string.IsNullOrEmpty(ignoreCam) 
                            && read.sharpName.Trim().ToUpper().Equals(ignoreCam.Trim().ToUpper()))
                        {
                            return null;
                        }
                    }
                }
                return hit;
            }
            catch (System.Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Shared Permit Hit", ex);
                return null;
            }
        }

        #endregion

        #endregion
        #region [VIOLATION]

        /// <summary>
        /// Builds an in-lot violation from TimestampUtc, ParkingZoneName and one EntranceRead. The
        /// type code is "H" when version is missing or at most 1, and "V" otherwise. Custom1 and
        /// Custom2 carry the violation reason and the rule name.
        /// </summary>
        private static AlsaNix.Data.Genetec.VehicleHitInfo ParseViolationFromRecord(AlsaNix.Data.Parsing.Record record, int? version)
        {

            // These checks pass as soon as each key exists. The zone name must also be non-empty,
            // but that is enforced later by ParseEntranceReadFromXML.
            if (!(record.Fields.ContainsKey(FIELD_TIMESTAMPUTC) || HasValue(record, FIELD_TIMESTAMPUTC)))
            {
                throw new System.Exception("TimestampUtc is not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_ENTRANCEREAD) || HasValue(record, FIELD_ENTRANCEREAD)))
            {
                throw new System.Exception("Entrance Read not present");
            }
            if (!(record.Fields.ContainsKey(FIELD_PARKINGZONENAME) || HasValue(record, FIELD_PARKINGZONENAME)))
            {
                throw new System.Exception("ParkingZoneName not present");
            }


            try
            {
                AlsaNix.Data.Genetec.VehicleHitInfo hit = new Data.Genetec.VehicleHitInfo();
                if (!version.HasValue || version <= 1)
                {
                    hit.hittype = "H";
                }
                else
                {
                    hit.hittype = "V";
                }
	            // The export carries no hit id, so a fresh random GUID is made on each call;
	            // parsing the same file twice gives two different guids.
	            hit.guid = System.Guid.NewGuid().ToString();

                // The UTC timestamp is turned into the local time of the machine running this
                // code, so 10:00 UTC becomes 12:00 on a machine at UTC+2.
                hit.hitDate = System.DateTimeOffset.Parse((string)record.Fields[FIELD_TIMESTAMPUTC]).LocalDateTime;

                string parkingLot = (string)record.Fields[FIELD_PARKINGZONENAME];
                parkingLot = parkingLot.ToUpper();
                if (parkingLot.Length > 100)
                {
                    parkingLot = parkingLot.Substring(0, 100);
                }

                // ViolationReason and ParkingRuleName are cut to 200 characters but not
                // upper-cased, unlike the zone name.
                string vioReason = (string)record.Fields[FIELD_VIOLATIONREASON];
                if (!string.IsNullOrEmpty(vioReason) && vioReason.Length > 200)
                {
                    vioReason = vioReason.Substring(0, 200);
                }
                string ruleName = (string)record.Fields[FIELD_PARKINGRULENAME];
                if (!string.IsNullOrEmpty(ruleName) && ruleName.Length > 200)
                {
                    ruleName = ruleName.Substring(0, 200);
                }
	            hit.Custom1 = vioReason;
	            hit.Custom2 = ruleName;
	            hit.rawData = record.RecordContent;
	            // The violation's read comes from the entrance read, parsed with the
	            // entrance-specific element names, not from a Read element.
	            hit.reads = new AlsaNix.Data.Genetec.VehicleHitReadInfo[]{  ParseEntranceReadFromXML((string)record.Fields[FIELD_ENTRANCEREAD], parkingLot) };
                foreach (VehicleHitReadInfo read in hit.reads)
                {
                    foreach (var ignoreCam in ignore_cameras)
                    {
                        if (!string.IsNullOrEmpty(read.sharpName) 
                            && !string.IsNullOrEmpty(ignoreCam) 
                            && read.sharpName.Trim().ToUpper().Equals(ignoreCam.Trim().ToUpper()))                        {
                            return null;
                        }
                    }
                }

                return hit;
            }
            catch (System.Exception ex)
            {
                SOLRAZOError.Throw("Error parsing Violation", ex);
                return null;
            }
        }
        #endregion
        #region [READ]

		/// <summary>
		/// Turns one read fragment into a VehicleHitReadInfo. The fragment is wrapped in a root
		/// element, so it may contain the Read element among other elements; the first Read child
		/// is the one used. The method checks required elements, normalises the camera, vehicle and
		/// user names, combines date and time, fills the coordinates from decimal or
		/// degrees-minutes-seconds values, collects image attachments, and settles the zone name.
		/// </summary>
		public static AlsaNix.Data.Genetec.VehicleHitReadInfo ParseReadFromXML(string xml, string zoneName)
        {
            XmlDocument xDoc = new System.Xml.XmlDocument();
            xDoc.LoadXml("<root>" + xml + "</root>");
            // If the fragment holds no Read element, readNode is null and the first check below
            // throws.
            XmlNode readNode = xDoc["root"][FIELD_READ];

            // Plate, Date and Time must be non-empty. The elements checked after them only need to
            // exist and may be empty.
            if (readNode[FIELD_PLATE] == null || string.IsNullOrEmpty(readNode[FIELD_PLATE].InnerText))
            {
                throw new System.Exception("Invalid vehicle read: Plate not present or null");
            }
            if (readNode[FIELD_DATE] == null || string.IsNullOrEmpty(readNode[FIELD_DATE].InnerText))
            {
                throw new System.Exception("Invalid vehicle read: Date not present or null");
            }
            if (readNode[FIELD_TIME] == null || string.IsNullOrEmpty(readNode[FIELD_TIME].InnerText))
            {
                throw new System.Exception("Invalid vehicle read: Time not present or null");
            }
            if (readNode[FIELD_SHARP_NAME] == null)
            {
                throw new System.Exception("Invalid vehicle read: SharpName not present or null");
            }
            if (readNode[FIELD_PLATE_IMAGE] == null)
            {
                throw new System.Exception("Invalid vehicle read: PlateImage not present or null");
            }
            if (readNode[FIELD_CONTEXT_IMAGE] == null)
            {
                throw new System.Exception("Invalid vehicle read: ContextImage not present or null");
            }
            if (readNode[FIELD_OVERVIEW_IMAGE] == null)
            {
                throw new System.Exception("Invalid vehicle read: OverviewImage not present or null");
            }
            if (readNode[FIELD_IS_HIT] == null)
            {
                throw new System.Exception("Invalid vehicle read: IsHit not present or null");
            }
            // Each axis needs the decimal form or the DMS form, but the two axes may use different
            // forms; Latitude with only LongitudeDMS passes here yet ends with 0,0 below, since
            // neither branch has a full pair.
            if (readNode[FIELD_LATITUDE_DMS] == null && readNode[FIELD_LATITUDE] == null)
            {
                throw new System.Exception("Invalid vehicle read: LatitudeDMS or Latitude must be present");
            }
            if (readNode[FIELD_LONGITUDE_DMS] == null && readNode[FIELD_LONGITUDE] == null)
            {
                throw new System.Exception("Invalid vehicle read: LongitudeDMS or Longitude must be present");
            }

            VehicleHitReadInfo read = new VehicleHitReadInfo();
            // VehicleID and State are optional and give null when absent.
            read.guid = readNode[FIELD_VEHICLE_ID]?.InnerText;
            read.PlateNumber = readNode[FIELD_PLATE].InnerText;
            read.stateCode = readNode[FIELD_STATE]?.InnerText;
            // Camera names are upper-cased and cut to 25 characters; an empty name leaves
            // sharpName unset.
            string sharpname = readNode[FIELD_SHARP_NAME] != null ? readNode[FIELD_SHARP_NAME].InnerText : null;
            if (!string.IsNullOrEmpty(sharpname))
            {
                sharpname = sharpname.ToUpper();
                if (sharpname.Length > 25)
                {
                    sharpname = sharpname.Substring(0, 25);
                }
                read.sharpName = sharpname;
            }

            string vehiclename = readNode[FIELD_PATROLLER_NAME] != null ? readNode[FIELD_PATROLLER_NAME].InnerText : null;
            if (!string.IsNullOrEmpty(vehiclename))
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
                // With no patroller name, the camera name stands in; it is already normalised, or
                // empty or null.
                read.vehiclename = sharpname;
            }
            string user = readNode[FIELD_USER_NAME] != null ? readNode[FIELD_USER_NAME].InnerText : null;
            if (!string.IsNullOrEmpty(user))
            {
                user = user.ToUpper();
                if (user.Length > 25)
                {
                    user = user.Substring(0, 25);
                }
                read.username = user;
            }
            else
            {
                // The user name falls back to the camera name in the same way.
                read.username = sharpname;
            }
            
            // Unlike the record-level Date and Time, these come from the read's own elements and
            // are parsed here with the current culture; seconds are the finest unit kept.
            System.DateTime d = System.DateTime.Parse(readNode[FIELD_DATE].InnerText);
            System.DateTime t = System.DateTime.Parse(readNode[FIELD_TIME].InnerText);
            read.readDate = new System.DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);

            //Read location (if possible)
            string longString;
            decimal testLong = 0.0m;
            string latString;
            decimal testLat = 0.0m;
            // The decimal pair is used only when both elements exist. gpsX holds longitude and
            // gpsY latitude, and a value that does not parse becomes 0 instead of failing.
            if (readNode[FIELD_LATITUDE] != null && readNode[FIELD_LONGITUDE] != null)
            {
                longString = readNode[FIELD_LONGITUDE].InnerText;
                if (decimal.TryParse(longString, out testLong))
                {
                    read.gpsX = decimal.Parse(longString);
                }
                else
                {
                    read.gpsX = 0.0m;
                }

                latString = readNode[FIELD_LATITUDE].InnerText;
                if (decimal.TryParse(latString, out testLat))
                {
                    read.gpsY = decimal.Parse(latString);
                }
                else
                {
                    read.gpsY = 0.0m;
                }
            }
            else if (readNode[FIELD_LATITUDE_DMS] != null && readNode[FIELD_LONGITUDE_DMS] != null)
            {
                decimal minutesAndSeconds;
                decimal minutes;
                decimal seconds;
                decimal degrees;
                // The first character of each DMS string is its hemisphere letter; W and S make
                // the value negative. The rest must be exactly "deg min sec", split on single
                // spaces; otherwise Parse or the index throws. For example, "N45 30 36" gives
                // 45 + 30/60 + 36/3600 = 45.51, and "S45 30 36" gives -45.51.
                string[] dmsArr = readNode[FIELD_LONGITUDE_DMS].InnerText.Substring(1).Split(' ');
                degrees = decimal.Parse(dmsArr[0]);
                minutes = decimal.Parse(dmsArr[1]) / 60;
                seconds = decimal.Parse(dmsArr[2]) / 3600;
                minutesAndSeconds = minutes + seconds;
                // A negative degree value is moved away from zero by the minutes and seconds: -45
                // 30 36 gives -(45 + 0.51) = -45.51, not -44.49. The hemisphere check then forces
                // W to negative, but an E value with negative degrees stays negative.
                read.gpsX = (degrees < decimal.Zero)? (decimal.Zero - (decimal.Negate(degrees) + minutesAndSeconds)) : (degrees + minutesAndSeconds);
                if (char.ToUpper(readNode[FIELD_LONGITUDE_DMS].InnerText[0]) == 'W') read.gpsX = -Math.Abs(read.gpsX);

                dmsArr = readNode[FIELD_LATITUDE_DMS].InnerText.Substring(1).Split(' ');
                degrees = decimal.Parse(dmsArr[0]);
                minutes = decimal.Parse(dmsArr[1]) / 60;
                seconds = decimal.Parse(dmsArr[2]) / 3600;
                minutesAndSeconds = minutes + seconds;
                read.gpsY = (degrees < decimal.Zero)? (decimal.Zero - (decimal.Negate(degrees) + minutesAndSeconds)) : (degrees + minutesAndSeconds);
                if (char.ToUpper(readNode[FIELD_LATITUDE_DMS].InnerText[0]) == 'S') read.gpsY = -Math.Abs(read.gpsY);
            }
            else
            {
                read.gpsX = 0.0m;
                read.gpsY = 0.0m;
            }

            //Read Attachments
            System.Collections.Generic.List<AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo> attachments = new System.Collections.Generic.List<AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo>();

            // Only the plate and context images become attachments, each tagged with a fixed type
            // name and holding the element text unchanged; OverviewImage must exist but is not
            // attached.
            if (!string.IsNullOrEmpty(readNode[FIELD_PLATE_IMAGE].InnerText))
            {
                attachments.Add(new AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo("VEHICLE_HIT_PLATE_IMAGE", readNode[FIELD_PLATE_IMAGE].InnerText));
            }
            if (!string.IsNullOrEmpty(readNode[FIELD_CONTEXT_IMAGE].InnerText))
            {
                attachments.Add(new AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo("VEHICLE_HIT_CONTEXT_IMAGE", readNode[FIELD_CONTEXT_IMAGE].InnerText));
            }

            read.attachments = attachments.ToArray();

            // The caller's zone name wins. Only when it is null or empty is the read's own
            // ParkingLot used, and that is then upper-cased and cut to 100 characters like any
            // other zone.
            if (string.IsNullOrEmpty(zoneName) && readNode[FIELD_PARKING_LOT] != null && !string.IsNullOrEmpty(readNode[FIELD_PARKING_LOT].InnerText))
            {
                zoneName = readNode[FIELD_PARKING_LOT].InnerText;
            }
            if (zoneName != null)
            {
                zoneName = zoneName.ToUpper();
                if (zoneName.Length > 100)
                {
                    zoneName = zoneName.Substring(0, 100);
                }
            }
            read.zoneName = zoneName;

            return read;
        }

        /// <summary>
        /// Parses the entrance read of a violation, whose elements differ from a normal Read. The
        /// record stored only the inner content of EntranceRead, so it is wrapped in that element
        /// again before lookup. A non-empty zone name is required, coordinates are always 0,0, and
        /// vehicle and user names are empty strings.
        /// </summary>
        public static AlsaNix.Data.Genetec.VehicleHitReadInfo ParseEntranceReadFromXML(string xml, string zoneName)
        {
            XmlDocument xDoc = new System.Xml.XmlDocument();
            xDoc.LoadXml("<root><EntranceRead>" + xml + "</EntranceRead></root>");
            XmlNode readNode = xDoc["root"][FIELD_ENTRANCEREAD];

            if (string.IsNullOrEmpty(zoneName))
            {
                throw new System.Exception("Invalid vehicle read: zone name not present or null");
            }
            if (readNode[FIELD_PLATENUMBER] == null || string.IsNullOrEmpty(readNode[FIELD_PLATENUMBER].InnerText))
            {
                throw new System.Exception("Invalid vehicle read: PlateNumber not present or null");
            }
            if (readNode[FIELD_READTIMESTAMPUTC] == null || string.IsNullOrEmpty(readNode[FIELD_READTIMESTAMPUTC].InnerText))
            {
                throw new System.Exception("Invalid vehicle read: ReadTimestampUtc not present or null");
            }
            // DeviceId must exist, but its value is not copied into the read.
            if (readNode[FIELD_DEVICEID] == null)
            {
                throw new System.Exception("Invalid vehicle read: DeviceId not present or null");
            }
            if (readNode[FIELD_LPRIMAGE] == null)
            {
                throw new System.Exception("Invalid vehicle read: LprImage not present or null");
            }
            if (readNode[FIELD_READID] == null)
            {
                throw new System.Exception("Invalid vehicle read: ReadId not present or null");
            }

            // PlateState has no presence check; without that element its InnerText access throws,
            // and ParseViolationFromRecord's catch handles it.
            VehicleHitReadInfo read = new VehicleHitReadInfo
	    {
		guid = readNode[FIELD_READID].InnerText, 
		PlateNumber = readNode[FIELD_PLATENUMBER].InnerText, 
		stateCode = readNode[FIELD_PLATESTATE].InnerText, 
		vehiclename = "", 
		username = ""
	    };
	    // The UTC read time is converted to local time, as the violation's own timestamp is.
	    read.readDate = System.DateTimeOffset.Parse(readNode[FIELD_READTIMESTAMPUTC].InnerText).LocalDateTime;
	    read.gpsX = 0;
	    read.gpsY = 0;
            //Read Attachments
            System.Collections.Generic.List<AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo> attachments = new System.Collections.Generic.List<AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo>();

            // LprImage is required and becomes the plate attachment when non-empty; ContextImage
            // is optional here, unlike in ParseReadFromXML.
            if (!string.IsNullOrEmpty(readNode[FIELD_LPRIMAGE].InnerText))
            {
                attachments.Add(new AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo("VEHICLE_HIT_PLATE_IMAGE", readNode[FIELD_LPRIMAGE].InnerText));
            }
            if (readNode[FIELD_CONTEXT_IMAGE] != null && !string.IsNullOrEmpty(readNode[FIELD_CONTEXT_IMAGE].InnerText))
            {
                attachments.Add(new AlsaNix.Data.Genetec.VehicleHitReadAttachmentInfo("VEHICLE_HIT_CONTEXT_IMAGE", readNode[FIELD_CONTEXT_IMAGE].InnerText));
            }

            read.attachments = attachments.ToArray();

            // zoneName is non-empty here because of the earlier check; it is upper-cased and cut
            // to 100 characters.
            if (zoneName != null)
            {
                zoneName = zoneName.ToUpper();
                if (zoneName.Length > 100)
                {
                    zoneName = zoneName.Substring(0, 100);
                }
            }
            read.zoneName = zoneName;

            return read;
        }
        #endregion


        #region [OCCUPANCY]

        /// <summary>
        /// Turns an occupancy export into one Occupancy per child of the ParkingOccupancies
        /// element. Each child's element name is not checked; ParkingZoneName, Capacity, Vehicles
        /// and Violations are read from it and other children are ignored.
        /// </summary>
        private static AlsaNix.Data.Genetec.Occupancy[] ParseOccupancyFromRecord(AlsaNix.Data.Parsing.Record record)
        {

            // HasValue rejects a missing, null or empty field, so the null check below only guards
            // against a null value stored under the key.
            if (!HasValue(record, FIELD_OCCUPANCIES))
            {
                throw new System.Exception("ParkingOccupancies element missing!");
            }

            string data = (string)record.Fields[FIELD_OCCUPANCIES];
            if (data == null)
            {
                throw new System.Exception("ParkingOccupancies element is empty!");
            }

            List<Occupancy> occupanciesList = new List<Occupancy>();
            try
            {
                // The stored InnerXml may hold several sibling elements, so it is wrapped in one
                // element to form a loadable document; FirstChild is that wrapper.
                data = "<data>" + data + "</data>";
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(data);

                foreach (XmlNode occupancyNode in xDoc.FirstChild.ChildNodes)
                {
                    Occupancy occupancy = new Occupancy();

                    foreach (XmlNode childNode in occupancyNode.ChildNodes)
                    {
                        switch (childNode.Name)
                        {
                            case FIELD_OCCUPANCYZONENAME:
                                occupancy.Name = childNode.InnerXml;
                                break;
                            case FIELD_CAPACITY:
                                // Convert.ToInt32 throws on non-numeric text, which ends the loop
                                // in the catch; a missing element leaves that member at its
                                // default value.
                                occupancy.capacity = Convert.ToInt32(childNode.InnerXml);
                                break;
                            case FIELD_VEHICLES:
                                occupancy.vehicles = Convert.ToInt32(childNode.InnerXml);
                                break;
                            case FIELD_VIOLATIONS:
                                occupancy.violations = Convert.ToInt32(childNode.InnerXml);
                                break;
                        }
                    }

                    occupanciesList.Add(occupancy);
                }

            }
            catch (System.Exception ex)
            {
                // If SOLRAZOError.Throw returns, the entries parsed before the failure are still
                // returned.
                SOLRAZOError.Throw("Error parsing Violation", ex);
            }

            // Returns an empty array when the export holds no occupancy entries.
            return occupanciesList.ToArray();
        }

        #endregion

        /// <summary>
        /// True only when the key exists, its value is not null, and, for strings, the value is not
        /// empty; non-string values such as the stored DateTime always count as present.
        /// </summary>
        protected static bool HasValue(AlsaNix.Data.Parsing.Record record, string field_name)
        {
            return record.Fields.ContainsKey(field_name) && record.Fields[field_name] != null
                 && ((!(record.Fields[field_name] is string)) || ((string)record.Fields[field_name] != string.Empty));
        }

        #endregion

    }
}
