namespace OnlineSignerLocal.Common.Enums
{
    /// <summary>
    /// Names of the configuration sections read by ConfigHelper.
    /// </summary>
    public enum Configurations
    {
        HostConfiguration,
        SupportedSignFormatsConfiguration
    }
}
