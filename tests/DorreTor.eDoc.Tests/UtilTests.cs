/*
 * Tests Util's formatting, localization and file-name helpers and Program.IsAssociated. SafeFormat
 * returns the format unchanged when arguments are short or the braces are malformed, and Localize
 * falls back to the key. The association check reads the current user's registry.
 */
using Microsoft.Win32;
using Xunit;

namespace DorreTor.eDoc.Tests
{
    public class UtilTests
    {
        /// <summary>
        /// Traced cases: one argument for two placeholders and an unclosed brace both return the
        /// format itself, and a null format returns null.
        /// </summary>
        [Theory]
        [InlineData("{0} of {1}", new object[] { "a", "b" }, "a of b")]
        [InlineData("{0} of {1}", new object[] { "a" }, "{0} of {1}")]
        [InlineData("{0", new object[] { "a" }, "{0")]
        [InlineData(null, new object[] { "a" }, null)]
        public void SafeFormatNeverThrows(string fmt, object[] args, string expected)
        {
            Assert.Equal(expected, Util.SafeFormat(fmt, args));
        }

        [Theory]
        [InlineData("DocumentNotSaved", "Document not saved")]
        [InlineData("SigStatus_Success", "Valid")]
        [InlineData("No_Such_Key", "No_Such_Key")]
        public void LocalizeFallsBackToTheKey(string key, string expected)
        {
            Assert.Equal(expected, Util.Localize(key));
        }

        /// <summary>
        /// Each of : &lt; &gt; | ? * " \ / becomes an underscore, while hyphens and dots stay.
        /// </summary>
        [Theory]
        [InlineData("urn:example:edot/sample", "urn_example_edot_sample")]
        [InlineData("a<b>c|d?e*f\"g\\h", "a_b_c_d_e_f_g_h")]
        [InlineData("plain-name.1", "plain-name.1")]
        public void MakeValidFileNameReplacesForbiddenCharacters(string name, string expected)
        {
            Assert.Equal(expected, Util.MakeValidFileName(name));
        }

        [Fact]
        public void IsAssociatedFollowsTheEdocClassKey()
        {
            // If the user already has the key, only the positive case can be checked without
            // touching it.
            using (RegistryKey existing = Registry.CurrentUser.OpenSubKey(@"Software\Classes\.edoc"))
                if (existing != null)
                {
                    // this user's own association is left alone
                    Assert.True(Program.IsAssociated());
                    return;
                }
            Assert.False(Program.IsAssociated());
            // The key is created only when absent and deleted in finally, so the registry is left
            // as found even when the assertion fails.
            Registry.CurrentUser.CreateSubKey(@"Software\Classes\.edoc").Close();
            try
            {
                Assert.True(Program.IsAssociated());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKey(@"Software\Classes\.edoc");
            }
        }
    }
}
