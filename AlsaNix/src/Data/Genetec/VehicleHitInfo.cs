/*
 * Serializable hit record holding identifiers, hit type, reject reason, raw and custom text,
 * optional location ids and its reads. ConvertToLPRHitItem copies part of it into an
 * ApiHitItemDetail.
 */
using System;
using AlsaNix.LPR;

namespace AlsaNix.Data.Genetec
{
    [Serializable]
    public class VehicleHitInfo
    {
        public int? vhitid;
        public string guid;
        public DateTime? hitDate;
        public string hittype;
        public string rejectReason;
        public string rawData;
        public string Custom1;
        public string Custom2;

        public int? geofenceid;
        public int? badgeid;

        public VehicleHitReadInfo[] reads;

        public static ApiHitItemDetail ConvertToLPRHitItem(VehicleHitInfo info)
        {
            // Only guid, type, reject reason, date and the two custom fields are copied. A missing
            // hitDate becomes the current local time at the moment of conversion.
            return new ApiHitItemDetail()
            {
                guid = info.guid,
                hitType = info.hittype,
                reject_reason = info.rejectReason,
                hitDate = info.hitDate.HasValue ? info.hitDate.Value : DateTime.Now,
                custom1 = info.Custom1,
                custom2 = info.Custom2
            };
        }
    }
}
