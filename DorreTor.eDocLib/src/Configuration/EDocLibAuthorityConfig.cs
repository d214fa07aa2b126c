namespace DorreTor.eDocLib.Configuration
{
    /// <summary>
    /// A certificate authority (by subject DN) and the time-stamp authority for its certificates.
    /// </summary>
    public class EDocLibAuthorityConfig
    {
        public EDocLibAuthorityConfig(string authoritySubjectDn, string tsaUrl)
        {
            AuthoritySubjectDn = authoritySubjectDn;
            TsaUrl = tsaUrl;
        }

        internal string AuthoritySubjectDn { get; }

        internal string TsaUrl { get; }
    }
}
