/*
 * Serializable pair of an attachment type and its data text; the parameterless constructor lets
 * serializers create empty instances.
 */
using System;

namespace AlsaNix.Data.Genetec
{
    [Serializable]
    public class VehicleHitReadAttachmentInfo
    {
        public string attachment_type;
        public string data;

        public VehicleHitReadAttachmentInfo()
        {
        }

        public VehicleHitReadAttachmentInfo(string attachment_type, string data)
        {
            this.attachment_type = attachment_type;
            this.data = data;
        }
    }
}
