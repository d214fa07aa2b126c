// Stand-in for the maker's AppManager library (not served): switches the console's quick-edit mode through
// kernel32 on Windows; other consoles have no such mode.
using System;
using System.Runtime.InteropServices;

namespace AppManager
{
    public static class ConsoleWindowMode
    {
        private const int STD_INPUT_HANDLE = -10;
        private const uint ENABLE_QUICK_EDIT_MODE = 0x0040;
        private const uint ENABLE_EXTENDED_FLAGS = 0x0080;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GetStdHandle(int nStdHandle);

        [DllImport("kernel32.dll")]
        private static extern bool GetConsoleMode(IntPtr hConsoleHandle, out uint lpMode);

        [DllImport("kernel32.dll")]
        private static extern bool SetConsoleMode(IntPtr hConsoleHandle, uint dwMode);

        public static void QuickEditMode(bool enable)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            var handle = GetStdHandle(STD_INPUT_HANDLE);

            if (!GetConsoleMode(handle, out var mode))
            {
                return;
            }

            mode = enable ? mode | ENABLE_QUICK_EDIT_MODE : mode & ~ENABLE_QUICK_EDIT_MODE;

            SetConsoleMode(handle, mode | ENABLE_EXTENDED_FLAGS);
        }
    }
}
