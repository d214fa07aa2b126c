/*
 * Looks up strings from the assembly's Strings resource, falling back to the key itself, and
 * formats message texts. When a text's placeholders do not fit the given arguments, the arguments
 * are appended instead.
 */
using System;
using System.Globalization;
using System.Resources;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// Reads the library's resource DorreTor.eDocLib.resources.Strings.
    /// </summary>
    internal static class Texts
    {
        private static readonly ResourceManager m_Strings =
            new ResourceManager("DorreTor.eDocLib.resources.Strings", typeof(Texts).Assembly);

        internal static string Get(string key)
        {
            return m_Strings.GetString(key) ?? key;
        }

        internal static string Format(EDocMessages message, object[] args)
        {
            string text = Get(message.ToString());
            if (args == null || args.Length == 0)
                return text;
            try
            {
                return string.Format(CultureInfo.CurrentCulture, text, args);
            }
            catch (FormatException)
            {
                // For example, a text using {2} with only two arguments throws, so it returns the
                // text, a space, then the arguments joined by ", ".
                return text + " " + string.Join(", ", args);
            }
        }
    }
}
