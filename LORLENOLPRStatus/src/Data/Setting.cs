namespace LORLENO_LPR_Status.Data
{
    /// <summary>
    /// The window's copy of the service's Setting: a name and its value, as GetSettings sends them.
    /// </summary>
    public class Setting
    {
        public string name;
        public object value;
    }
}
