/*
 * Starts the application: it takes a document path from the first command-line argument or from
 * file activation data, then runs the main form only when this process is the first to create a
 * per-session named mutex. Errors escaping the form go to Errors.Handle. Two registry helpers
 * check for and create the .edoc keys under HKEY_CURRENT_USER.
 */
using Microsoft.Win32;
using System;
using System.Reflection;
using System.Runtime.Hosting;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

namespace DorreTor.eDoc
{
internal static class Program
{
    [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);
//----------------------------------------------------------------------------------------------------------------------- static void Main -----------------------------------------------------------------

    private static readonly ILog Logger = log4net.LogManager.GetLogger(typeof(Program));

    [STAThread()]
    public static void Main(string[] args)
    {
        LogManager.LoggerFormat.SetLogger(Logger);
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        // Optional return file
        string fileName = "";  

        // First argument is the doc file
        if (args.Length != 0)
        {
            fileName = args[0];
        }

        ActivationArguments activationArgs = AppDomain.CurrentDomain.SetupInformation.ActivationArguments;
        // Activation data is read after the arguments, so a file URI here replaces any path given
        // on the command line; a non-file URI leaves it unchanged.
        if ((activationArgs != null) && (activationArgs.ActivationData != null) && (activationArgs.ActivationData.Length != 0))
        {
            // Document passed through activation data
            Uri uri = new Uri(activationArgs.ActivationData[0]);
            if (uri.IsFile)
            {
                fileName = uri.LocalPath;
            }
        }

        bool startupOK = false;

        // Uses a more strict mutex in Windows for checking that only instance is running
        string mutexName = "Local\\" + Assembly.GetExecutingAssembly().GetName().Name;

        System.Threading.Mutex appMutex = null;
        try
        {
            // startupOK comes back true only when this call created the mutex; if another instance
            // already holds the name it stays false and no window opens.
            appMutex = new System.Threading.Mutex(false, mutexName, out startupOK);
        }
        catch 
        {
            // Cannot receive mutex, shutdown
            Application.Exit();
        }
        try
        {
            if (startupOK) Application.Run(new frmMain(fileName));
        }
        catch (Exception ex)
        {
            Errors.Handle(null, Globals.AppName, ex);
        }
        // Keeps the mutex reachable until the form closes so the name stays taken while this
        // instance runs.
        GC.KeepAlive(appMutex);
    }

    public static bool IsAssociated()
    {
        // Association is judged only by the key existing; its values are not read.
        return Registry.CurrentUser.OpenSubKey("Software\\Classes\\.edoc", false) != null;
    }
    public static void Associate()
    {
        // https://stackoverflow.com/questions/1356114/how-do-i-register-a-self-created-application-in-openwith-list

        RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Classes\\.edoc"); //progIDKey

        // CreateSubKey opens the key if it already exists, so repeated calls do not fail.
        RegistryKey applicationKey = Registry.CurrentUser.CreateSubKey("Software\\Classes\\Applications\\" + Assembly.GetExecutingAssembly().GetName().Name + ".exe");

        RegistryKey fileExtsKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\.edoc");

        // The .edoc key can be missing, hence the null-conditional close.
        key?.Close();
        applicationKey.Close();
        fileExtsKey.Close();
    }
}
}
