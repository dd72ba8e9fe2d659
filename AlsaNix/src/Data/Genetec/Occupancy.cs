/*
 * Plain data holder for a name with capacity, vehicle and violation counts.
 */
using AlsaNix.LPR;

namespace AlsaNix.Data.Genetec
{
    public class Occupancy
    {
        public string Name;
        public int capacity;
        public int vehicles;
        public int violations;
    }
}
