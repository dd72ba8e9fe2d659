using System;

namespace LORLENO_LPR_Status.Data
{
    /// <summary>
    /// The window's copy of the service's LPRFileInfo: an export file, its record count and its
    /// last write time, as GetFileStatuses sends them.
    /// </summary>
    public class LPRFileInfo
    {
        public string name;
        public int record_count;
        public DateTime last_modify_date;
    }
}
