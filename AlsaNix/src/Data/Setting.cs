using System;

namespace AlsaNix.Data
{
    /// <summary>
    /// Simple settings object, used for serialization
    /// </summary>
    [Serializable()]
    public class Setting
    {
        public string name;
        public object value;

        public Setting()
        {
        }

        public Setting(string name, object value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
