/*
 * Serializable read attached to a hit: plate, state, decimal GPS values, zone, street, vehicle,
 * user and time, plus attachments. ConvertToLPRHitRead builds an ApiHitReadDetail from it.
 */
using AlsaNix.LPR;
using System;

namespace AlsaNix.Data.Genetec
{
    [Serializable]
    public class VehicleHitReadInfo
    {
        public int vhitid;
        public int vreadid;
        public string guid;
        public string PlateNumber;
        public string stateCode;
        public decimal gpsX;
        public decimal gpsY;
        public string zoneName;
        public string streetAddress;
        public string vehiclename;
        public string username;
        public string sharpName;
        public DateTime readDate;

        public VehicleHitReadAttachmentInfo[] attachments;

        public static ApiHitReadDetail ConvertToLPRHitRead(VehicleHitReadInfo info)
        {
            // gpsX goes to longitude and gpsY to latitude, each cast from decimal to double.
            // Accuracy is always set to 0. Street address, sharpName, the ids and the attachments
            // are not carried over.
            return new ApiHitReadDetail()
            {
                Guid = info.guid,
                plateNumber = info.PlateNumber,
                stateCode = info.stateCode,
                readDate = info.readDate,
                zoneName = info.zoneName,
                longitude = (double)info.gpsX,
                latitude = (double)info.gpsY,
                accuracy = 0,
                vehiclename = info.vehiclename,
                username = info.username
            };
        }
    }
}
