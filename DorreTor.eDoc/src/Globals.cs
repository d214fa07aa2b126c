/*
 * Holds the application-wide state shared between forms: the open document, the progress and main
 * forms, library resource strings, assembly details and a log file. Assigning EDocument disposes
 * the previous document first and then hands both old and new to the progress window so it can
 * move its handler across. LibStrings and the log writer are created lazily on first use and kept
 * for the life of the process.
 */
using System;
using System.Windows.Forms;
using DorreTor.eDocLib;

namespace DorreTor.eDoc
{
internal static class Globals
{
    internal const string TemplateExtension = ".edot";

    static DorreTor.eDocLib.EDocument m_Edoc;
    internal static frmProgress Progress { get; set; }
    internal static frmMain Main { get; set; }
    public static EDocument EDocument
    {
        get { return m_Edoc; }
        set
        {
            EDocument oldDoc = m_Edoc;
            // The outgoing document is disposed before the swap, so the old reference passed to
            // Progress below is already disposed.
            if (m_Edoc != null) m_Edoc.Dispose();
            m_Edoc = value;
            if (Progress != null)
            {
                // The progress window moves its handler from the old document to the new one.
                Progress.EdocChanged(oldDoc, m_Edoc);
            }
        }
    }

    public static EDoc EDoc { get; set; }

    static System.Resources.ResourceManager m_LibStrings;
    public static System.Resources.ResourceManager LibStrings
    {
        get
        {
            // The resource manager reads strings from the assembly that defines EDoc, not from
            // this executable.
            if (m_LibStrings == null) m_LibStrings = new System.Resources.ResourceManager("DorreTor.eDocLib.resources.Strings", typeof(EDoc).Assembly);
            return m_LibStrings;
        }
    }

    private static Attribute GetAttr(Type attrType)
    {
        object[] attrs = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(attrType, true);
        // Returns only the first matching attribute, or null when the assembly carries none.
        if (attrs.Length == 0)
            return null;
        else
            return attrs[0] as Attribute;
    }

    public static string AssemblyVersion => System.Windows.Forms.Application.ProductVersion;
    public static string Copyright
    {
        get
        {
            System.Reflection.AssemblyCopyrightAttribute c = GetAttr(typeof(System.Reflection.AssemblyCopyrightAttribute)) as System.Reflection.AssemblyCopyrightAttribute;
            if (c != null)
                return c.Copyright;
            else
                return "";
        }
    }
    public static string AppName => Strings.AppName;
    internal static string HelpName => "e-Parakstitajs.chm";

    static System.IO.StreamWriter m_Log = null;

    internal static void Log(string msg, params object[] p)
    {
        if (m_Log == null)
        {
            string dir = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            int i = 0;
            // Tries edoc0.log through edoc9.log beside the executable and keeps the first one that
            // opens; if all ten fail, the call returns silently and the next call tries again.
            while (i < 10)
            {
                try
                {
                    m_Log = new System.IO.StreamWriter(System.IO.Path.Combine(dir, "edoc" + i.ToString() + ".log"));
                    break;
                }
                catch
                {
                }
                i += 1;
            }
            if (m_Log == null)
                return;
        }
        try
        {
            // Formatting happens only when arguments are given, so Log("x {0}", 5) writes "x 5"
            // while a message without arguments is written as is, braces included.
            if (p != null && p.Length != 0)
                msg = string.Format(msg, p);
            m_Log.WriteLine(msg);
            m_Log.Flush();
        }
        catch
        {
        }
    }
}
}
