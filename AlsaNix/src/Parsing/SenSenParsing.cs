/*
 * Turns one XML export file into an ApiSenSenRead or ApiSenSenHit. ParseFile filters on extension
 * and name prefix, then hands off to ParseRead or ParseHit, which load the whole document through
 * ReadXmlDocument. ParseHit picks one of five builders from the root's type attribute. Each
 * builder validates a GUID HitID, converts the UTC timestamp to local time, maps UserAction to a
 * default reason that reason elements can override, and parses nested reads with the private
 * ParseRead. ReadXmlString serves every child lookup, so missing required data raises an exception
 * that only ParseFile catches.
 */
using VALNERA.Logging;
using AlsaNix.LPR;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace AlsaNix.Parsing
{
    /// <summary>
    /// Dispatches export files by name prefix to read or hit parsers; every failure is reported
    /// through SOLRAZOError and yields null rather than propagating.
    /// </summary>
    class SenSenParsing
    {
        /// <summary>
        /// Returns a read, a hit, or null. Exceptions such as a missing required element, a bad
        /// GUID or a malformed date are caught below, so one bad file yields null instead of
        /// stopping the caller.
        /// </summary>
        public static object ParseFile(FileInfo file, int? version)
        {
            try
            {
                // The comparison is exact and case-sensitive, so a name ending in ".XML" is
                // skipped as well.
                if (file.Extension != ".xml")
                {
                    SOLRAZOMessage.Throw("Skipping file " + file.FullName + ", as it has the wrong file extension");
                    return null;
                }

                // The name is upper-cased with the invariant culture first, so "read.1.xml" and
                // "READ.1.xml" both reach ParseRead.
                if (file.Name.ToUpperInvariant().StartsWith("READ."))
                    return ParseRead(file);

                if (file.Name.ToUpperInvariant().StartsWith("HIT."))
                    return ParseHit(file);

                // Reached only for .xml files whose name has neither prefix.
                SOLRAZOError.Throw("Unsupported file name: " + file.FullName + ", invalid prefix");
                return null;
            }
            catch (Exception e)
            {
                // Passes the original exception along with the file path, so the log shows which
                // file failed and why.
                SOLRAZOError.Throw("Error parsing file " + file.FullName, e);
                return null;
            }
        }

        /// <summary>
        /// Public entry that parses the root element as a read. Unlike ParseFile it does not catch,
        /// so callers see exceptions directly.
        /// </summary>
        public static ApiSenSenRead ParseRead(FileInfo file)
        {
            var doc = ReadXmlDocument(file);
            return ParseRead(doc.DocumentElement);
        }

        /// <summary>
        /// Also public and uncaught. The whole file is loaded before the type is known, because the
        /// type is an attribute on the root element.
        /// </summary>
        public static ApiSenSenHit ParseHit(FileInfo file)
        {
            var doc = ReadXmlDocument(file);
            // Matching is exact and case-sensitive: "hotlist" or a missing attribute, which gives
            // an empty string, falls to the default branch.
            switch(doc.DocumentElement.GetAttribute("type"))
            {
                case "HOTLIST": return GetHotlistHit(doc.DocumentElement);
                case "PERMIT": return GetPermitHit(doc.DocumentElement);
                case "OVERTIME": return GetOvertimeHit(doc.DocumentElement);
                case "SHARED_PERMIT": return GetSharedPermitHit(doc.DocumentElement);
                case "VIOLATION": return GetViolationHit(doc.DocumentElement);
                default:
                    // Reports the unrecognized type; the method then returns null rather than a
                    // hit.
                    SOLRAZOError.Throw("Invalid hit type on file " + file.FullName);
                    return null;
            }
        }

        /// <summary>
        /// Builds a read from an element's children, both for READ files and for reads nested in
        /// hits. ReadID, UnitID, UnitName, UserID, UserName, Plate and DateTime are required; the
        /// rest are optional.
        /// </summary>
        private static ApiSenSenRead ParseRead(XmlElement xml)
        {
            var read = new ApiSenSenRead();
            read.guid = ReadXmlString(xml, "ReadID");
            // The ID must be present and must also parse as a GUID, so "abc" is rejected even
            // though ReadXmlString accepted it.
            if (string.IsNullOrEmpty(read.guid) || !Guid.TryParse(read.guid, out var _))
            {
                throw new ArgumentException("Invalid read ID");
            }

            read.vehicle_code = ReadXmlString(xml, "UnitID");
            read.vehicle_desc = ReadXmlString(xml, "UnitName");
            read.user_code = ReadXmlString(xml, "UserID");
            read.user_desc = ReadXmlString(xml, "UserName");
            read.plate_number = ReadXmlString(xml, "Plate");
            read.plate_state = ReadXmlString(xml, "State", false);
            // The text must match the exact pattern, with Z after the seconds. It is taken as UTC
            // and ToLocalTime shifts it into the machine's zone, so 12:00:00Z on a machine at
            // UTC+2 is stored as 14:00:00.
            read.date = DateTime.ParseExact(ReadXmlString(xml, "DateTime"), "yyyy-MM-dd HH:mm:ssZ", new DateTimeFormatInfo()).ToLocalTime();
            read.plate_image = ReadXmlString(xml, "PlateImage", false);
            read.context_image = ReadXmlString(xml, "ContextImage", false);

            // A point is built only when both coordinates are non-empty. With just one present,
            // enforcement_gps stays unset instead of holding a half-filled point.
            if (!string.IsNullOrEmpty(ReadXmlString(xml, "Latitude", false))
                && !string.IsNullOrEmpty(ReadXmlString(xml, "Longitude", false)))
            {
                // The values are parsed with the invariant culture, so a dot is the decimal
                // separator whatever the machine's locale.
                read.enforcement_gps = new ApiSenSenGPSPoint
                {
                    latitude = double.Parse(ReadXmlString(xml, "Latitude"), CultureInfo.InvariantCulture),
                    longitude = double.Parse(ReadXmlString(xml, "Longitude"), CultureInfo.InvariantCulture)
                };
            }

            // The same both-or-neither rule applies to the plate's own position, which is kept
            // apart from the enforcement position above.
            if (!string.IsNullOrEmpty(ReadXmlString(xml, "PlateLatitude", false))
                && !string.IsNullOrEmpty(ReadXmlString(xml, "PlateLongitude", false)))
            {
                read.plate_gps = new ApiSenSenGPSPoint
                {
                    latitude = double.Parse(ReadXmlString(xml, "PlateLatitude"), CultureInfo.InvariantCulture),
                    longitude = double.Parse(ReadXmlString(xml, "PlateLongitude"), CultureInfo.InvariantCulture)
                };
            }

            read.zone_name = ReadXmlString(xml, "ZoneName", false);
            read.zone_description = ReadXmlString(xml, "ZoneDescription", false);

            // The text is a list of "lat,lon" pairs separated by semicolons: "1.5,2.5;3.5,4.5;"
            // yields two points, and the empty trailing segment is skipped.
            if (!string.IsNullOrEmpty(ReadXmlString(xml, "ZonePolygon", false)))
            {
                string polygon_string = ReadXmlString(xml, "ZonePolygon");
                try
                {
                    string[] coords = polygon_string.Split(';');
                    var gps_list = new List<ApiSenSenGPSPoint>();
                    foreach(string coord in coords)
                    {
                        if (!string.IsNullOrEmpty(coord))
                        {
                            var values = coord.Split(',');
                            // A segment without exactly two parts, such as "1.5" or "1,2,3", is
                            // silently dropped.
                            if (values.Length == 2)
                            {
                                gps_list.Add(new ApiSenSenGPSPoint
                                {
                                    latitude = double.Parse(values[0], CultureInfo.InvariantCulture),
                                    longitude = double.Parse(values[1], CultureInfo.InvariantCulture)
                                });
                            }
                        }
                    }
                    // This is assigned only after every segment has parsed, so a bad number leaves
                    // zone_polygon unset rather than partly filled.
                    read.zone_polygon = gps_list.ToArray();
                }
                catch(Exception e)
                {
                    // A bad polygon is reported but not rethrown, so the read is still returned
                    // with its other fields.
                    SOLRAZOError.Throw("Error parsing ZonePolygon string: " + polygon_string, e);
                }
            }

            return read;
        }

        /// <summary>
        /// Hotlist hit (code "H") with one Read child. The same ID, date and UserAction steps are
        /// repeated in all five builders, so a change to them must be made in each one.
        /// </summary>
        private static ApiSenSenHit GetHotlistHit(XmlElement xml)
        {
            var hit = new ApiSenSenHit();
            hit.hit_type = "H";
            hit.guid = ReadXmlString(xml, "HitID");

            if (string.IsNullOrEmpty(hit.guid) || !Guid.TryParse(hit.guid, out var _))
            {
                throw new ArgumentException("Invalid hit ID");
            }

            hit.date = DateTime.ParseExact(ReadXmlString(xml, "DateTime"), "yyyy-MM-dd HH:mm:ssZ", new DateTimeFormatInfo()).ToLocalTime();
            hit.user_action = ReadXmlString(xml, "UserAction");
            // Only the exact strings ACCEPT and REJECT are allowed. Each one sets a placeholder
            // reason on its own side and leaves the other reason null.
            switch(hit.user_action)
            {
                case "ACCEPT": hit.accept_reason = "Accepted for unknown reason"; break;
                case "REJECT": hit.reject_reason = "Rejected for unknown reason"; break;
                default: throw new ArgumentException("Invalid UserAction, must be ACCEPT or REJECT");
            }

            // A present element replaces the placeholder even when it is empty; only an absent
            // one, which gives null, keeps it. A REJECT without RejectReason keeps "Rejected for
            // unknown reason", while an empty RejectReason element gives "".
            hit.accept_reason = ReadXmlString(xml, "AcceptReason", false) ?? hit.accept_reason;
            hit.reject_reason = ReadXmlString(xml, "RejectReason", false) ?? hit.reject_reason;

            // Only a direct child named Read is used. If it is absent, the cast gives null,
            // ParseRead throws, and no hit is returned.
            hit.reads = new ApiSenSenRead[] { ParseRead(xml.SelectSingleNode("Read") as XmlElement) };

            return hit;
        }

        /// <summary>
        /// Permit hit (code "P"): the hotlist steps with a different code and one Read child.
        /// </summary>
        private static ApiSenSenHit GetPermitHit(XmlElement xml)
        {
            var hit = new ApiSenSenHit();
            hit.hit_type = "P";
            hit.guid = ReadXmlString(xml, "HitID");

            if (string.IsNullOrEmpty(hit.guid) || !Guid.TryParse(hit.guid, out var _))
            {
                throw new ArgumentException("Invalid hit ID");
            }

            hit.date = DateTime.ParseExact(ReadXmlString(xml, "DateTime"), "yyyy-MM-dd HH:mm:ssZ", new DateTimeFormatInfo()).ToLocalTime();
            hit.user_action = ReadXmlString(xml, "UserAction");
            switch (hit.user_action)
            {
                case "ACCEPT": hit.accept_reason = "Accepted for unknown reason"; break;
                case "REJECT": hit.reject_reason = "Rejected for unknown reason"; break;
                default: throw new ArgumentException("Invalid UserAction, must be ACCEPT or REJECT");
            }

            hit.accept_reason = ReadXmlString(xml, "AcceptReason", false) ?? hit.accept_reason;
            hit.reject_reason = ReadXmlString(xml, "RejectReason", false) ?? hit.reject_reason;

            hit.reads = new ApiSenSenRead[] { ParseRead(xml.SelectSingleNode("Read") as XmlElement) };

            return hit;
        }

        /// <summary>
        /// Overtime hit (code "O") with two reads instead of one.
        /// </summary>
        private static ApiSenSenHit GetOvertimeHit(XmlElement xml)
        {
            var hit = new ApiSenSenHit();
            hit.hit_type = "O";
            hit.guid = ReadXmlString(xml, "HitID");

            if (string.IsNullOrEmpty(hit.guid) || !Guid.TryParse(hit.guid, out var _))
            {
                throw new ArgumentException("Invalid hit ID");
            }

            hit.date = DateTime.ParseExact(ReadXmlString(xml, "DateTime"), "yyyy-MM-dd HH:mm:ssZ", new DateTimeFormatInfo()).ToLocalTime();
            hit.user_action = ReadXmlString(xml, "UserAction");
            switch (hit.user_action)
            {
                case "ACCEPT": hit.accept_reason = "Accepted for unknown reason"; break;
                case "REJECT": hit.reject_reason = "Rejected for unknown reason"; break;
                default: throw new ArgumentException("Invalid UserAction, must be ACCEPT or REJECT");
            }

            hit.accept_reason = ReadXmlString(xml, "AcceptReason", false) ?? hit.accept_reason;
            hit.reject_reason = ReadXmlString(xml, "RejectReason", false) ?? hit.reject_reason;

            // Order is kept: index 0 is FirstRead and index 1 is SecondRead, and both must exist
            // for the hit to parse.
            hit.reads = new ApiSenSenRead[]
            {
                ParseRead(xml.SelectSingleNode("FirstRead") as XmlElement),
                ParseRead(xml.SelectSingleNode("SecondRead") as XmlElement)
            };

            return hit;
        }

        /// <summary>
        /// Shared permit hit (code "S"): the overtime layout of two reads plus an optional permit
        /// number.
        /// </summary>
        private static ApiSenSenHit GetSharedPermitHit(XmlElement xml)
        {
            var hit = new ApiSenSenHit();
            hit.hit_type = "S";
            hit.guid = ReadXmlString(xml, "HitID");

            if (string.IsNullOrEmpty(hit.guid) || !Guid.TryParse(hit.guid, out var _))
            {
                throw new ArgumentException("Invalid hit ID");
            }      

            hit.date = DateTime.ParseExact(ReadXmlString(xml, "DateTime"), "yyyy-MM-dd HH:mm:ssZ", new DateTimeFormatInfo()).ToLocalTime();
            hit.user_action = ReadXmlString(xml, "UserAction");
            switch (hit.user_action)
            {
                case "ACCEPT": hit.accept_reason = "Accepted for unknown reason"; break;
                case "REJECT": hit.reject_reason = "Rejected for unknown reason"; break;
                default: throw new ArgumentException("Invalid UserAction, must be ACCEPT or REJECT");
            }

            hit.accept_reason = ReadXmlString(xml, "AcceptReason", false) ?? hit.accept_reason;
            hit.reject_reason = ReadXmlString(xml, "RejectReason", false) ?? hit.reject_reason;

            // This is null when PermitNumber is absent and its text, possibly empty, when it is
            // present.
            hit.permit_number = ReadXmlString(xml, "PermitNumber", false);

            hit.reads = new ApiSenSenRead[]
            {
                ParseRead(xml.SelectSingleNode("FirstRead") as XmlElement),
                ParseRead(xml.SelectSingleNode("SecondRead") as XmlElement)
            };

            return hit;
        }

        /// <summary>
        /// Violation hit (code "V") with one Read child and an optional suggested violation code.
        /// </summary>
        private static ApiSenSenHit GetViolationHit(XmlElement xml)
        {
            var hit = new ApiSenSenHit();
            hit.hit_type = "V";
            hit.guid = ReadXmlString(xml, "HitID");

            if (string.IsNullOrEmpty(hit.guid) || !Guid.TryParse(hit.guid, out var _))
            {
                throw new ArgumentException("Invalid hit ID");
            }

            hit.date = DateTime.ParseExact(ReadXmlString(xml, "DateTime"), "yyyy-MM-dd HH:mm:ssZ", new DateTimeFormatInfo()).ToLocalTime();
            hit.user_action = ReadXmlString(xml, "UserAction");
            switch (hit.user_action)
            {
                case "ACCEPT": hit.accept_reason = "Accepted for unknown reason"; break;
                case "REJECT": hit.reject_reason = "Rejected for unknown reason"; break;
                default: throw new ArgumentException("Invalid UserAction, must be ACCEPT or REJECT");
            }

            hit.accept_reason = ReadXmlString(xml, "AcceptReason", false) ?? hit.accept_reason;
            hit.reject_reason = ReadXmlString(xml, "RejectReason", false) ?? hit.reject_reason;

            hit.suggested_violation_code = ReadXmlString(xml, "SuggestedViolation", false);

            hit.reads = new ApiSenSenRead[] { ParseRead(xml.SelectSingleNode("Read") as XmlElement) };

            return hit;
        }

        /// <summary>
        /// Opens the file read-only and disposes the stream as soon as Load returns, so the file is
        /// not held open afterwards.
        /// </summary>
        private static XmlDocument ReadXmlDocument(FileInfo file)
        {
            var xml = new XmlDocument();
            using (FileStream fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
            {
                xml.Load(fs);
            }
            return xml;
        }

        /// <summary>
        /// element_name is an XPath relative to xml, so a plain name matches only direct children.
        /// With require set, a missing element or one holding only whitespace throws
        /// ArgumentNullException named after the element.
        /// </summary>
        private static string ReadXmlString(XmlNode xml, string element_name, bool require = true)
        {
            var node = xml.SelectSingleNode(element_name ?? "");
            if (require && string.IsNullOrWhiteSpace(node?.InnerText))
            {
                throw new ArgumentNullException(element_name);
            }
            // For optional lookups this is null when the element is absent and its raw text
            // otherwise, so "" and "  " pass through unchanged.
            return node?.InnerText;
        }
    }
}
