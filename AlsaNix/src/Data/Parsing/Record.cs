using System;
using System.Collections.Generic;

namespace AlsaNix.Data.Parsing
{
    /// <summary>
    /// One parsed unit with its own status flags; Successful requires both parsing and processing
    /// to succeed.
    /// </summary>
    [Serializable()]
    public class Record
    {
        /// <summary>
        /// ID for the record in process ReservedRecords table
        /// </summary>
        public int? itemid;

        /// <summary>
        /// Object of meta data for the record
        /// </summary>
        public object Tag;

        /// <summary>
        /// True if the record was parsed successfully
        /// </summary>
        public bool ParsedSuccessfully;

        /// <summary>
        /// True if the record was processed successfully
        /// </summary>
        public bool ProcessedSuccessfully;

        /// <summary>
        /// Any error message that came from parsing or processing the record
        /// </summary>
        public string ErrorMessage;

        /// <summary>
        /// The original record content
        /// </summary>
        public string RecordContent;

        /// <summary>
        /// Any warning messages from parsing the record
        /// </summary>
        public List<string> WarningsMessages = new List<string>();

        /// <summary>
        /// Generic container for all fields in the record, default object is null
        /// </summary>
        public Dictionary<string, object> Fields = new Dictionary<string, object>();

        /// <summary>
        /// Any sub-records in the record
        /// </summary>
        public Record[] SubRecords = new Record[0];

        /// <summary>
        /// True if the record should be ignored during processing
        /// </summary>
        public bool IgnoreRecord;

        /// <summary>
        /// Constructor for the record object
        /// </summary>
        public Record()
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="record">Record to copy</param>
        public Record(Record record)
        {
            this.itemid = record.itemid;
            this.ParsedSuccessfully = record.ParsedSuccessfully;
            this.ProcessedSuccessfully = record.ProcessedSuccessfully;
            this.ErrorMessage = record.ErrorMessage;
            this.RecordContent = record.RecordContent;
            // Only the field dictionary itself is new; the values it holds are shared with the
            // source record.
            foreach (string key in record.Fields.Keys)
            {
                this.Fields.Add(key, record.Fields[key]);
            }
            this.SubRecords = new Record[record.SubRecords.Length];
            // The sub-record array is new, but its elements are the same Record instances as in
            // the source.
            Array.Copy(record.SubRecords, this.SubRecords, record.SubRecords.Length);
        }

        /// <summary>
        /// True if the parsing and processing was successful
        /// </summary>
        public bool Successful { get { return ParsedSuccessfully && ProcessedSuccessfully; } }
    }
}
