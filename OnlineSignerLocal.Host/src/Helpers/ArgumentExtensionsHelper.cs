/*
 * Command-line helpers: a lookup that returns the value following a switch in the argument array,
 * and the help text listing the switches.
 */
using System;
using System.Globalization;
using System.Text;

namespace OnlineSignerLocal.Host.Helpers
{
    public static class ArgumentExtensionsHelper
    {
        public static string GetParamByKey(this string[] args, string key)
        {
            // Stays -1 unless the key is found. The loop does not stop at a match, so the last
            // occurrence wins.
            var index = -1;
            for (var i = 0; i < args.Length; ++i)
            {
                // Comparison ignores case, so "/P" matches key "/p".
                if (args[i].ToLower(CultureInfo.InvariantCulture) == key.ToLower())
                {
                    index = i;
                }
            }

            // With {"/p", "8080"} and key "/p" this returns "8080". With {"/p"} it returns null,
            // because no value follows the key.
            if (index != -1 && index + 1 < args.Length)
            {
                return args[index + 1];
            }
            return null;
        }

        public static string ShowHelpInformation()
        {
            var output = new StringBuilder();
            output.AppendLine("Welcode to the  SignerTool Command Line !");
            output.AppendLine("Help informations and commands : ");
            output.AppendLine("/h  -- Show Help page information ");

            output.AppendLine("/v  -- Version of App");

            output.AppendLine("/h  -- Show Help page information ");

            output.AppendLine("/p  -- Hosting  Port number");

            output.AppendLine("/p  ** /c (true/false) -- Show window or not");

            return output.ToString();
        }
    }
}
