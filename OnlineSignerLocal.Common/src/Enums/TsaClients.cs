namespace OnlineSignerLocal.Common.Enums
{
    /// <summary>
    /// Default takes the TSA URL of the certificate issuer from HostConfiguration.
    /// </summary>
    public enum TsaClients
    {
        Default
    }
}
