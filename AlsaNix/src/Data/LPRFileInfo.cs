/*
 * Serializable summary of one file: its name, record count and last modification time. It has a
 * parameterless constructor for serializers and another that sets all three fields.
 */
using AlsaNix.Data.Genetec;
using AlsaNix.Data.Parsing;
using System;

namespace AlsaNix.Data
{
    [Serializable()]
    public class LPRFileInfo
    {
        public string name;
        public int record_count;
        public DateTime last_modify_date;

        public LPRFileInfo()
        {

        }

        public LPRFileInfo(string name, int record_count, DateTime last_modify_date)
        {
            this.name = name;
            this.record_count = record_count;
            this.last_modify_date = last_modify_date;
        }
    }
}
