using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DorreTor.eDoc
{
    public class SHFileInfo
    {
        private const uint SHGFI_ICON = 0x100;
        /// <summary>
        /// With this flag the shell works from the name alone and never opens a file, so a bare
        /// extension such as ".pdf" is enough.
        /// </summary>
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_LARGEICON = 0x0;

        /// <summary>
        /// Gets the icon associated with a file extension.
        /// </summary>
        /// <param name="sFileExt">The file extension, with or without the leading dot.</param>
        /// <param name="iconSize">The icon size.</param>
        /// <returns>The icon, or null if it could not be obtained.</returns>
        public Icon GetFileAssociatedIcon(string sFileExt, eIconSize iconSize)
        {
            try
            {
                // A null or empty extension throws here, and the catch turns that into a null
                // result.
                if (sFileExt[0] != '.')
                    sFileExt = "." + sFileExt;

                SHFILEINFO fileInfo = new SHFILEINFO();
                fileInfo.dwAttributes = 0;
                uint attr;
                if (iconSize == eIconSize.SIZE_SMALLICON)
                {
                    attr = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | SHGFI_SMALLICON;
                }
                else
                {
                    attr = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | SHGFI_LARGEICON;
                }

                SHGetFileInfo(sFileExt, 0, ref fileInfo, (uint)Marshal.SizeOf(fileInfo), attr);
                // If the lookup fails, hIcon stays zero, Icon.FromHandle throws, and the method
                // returns null. The icon is copied, so the shell's handle can be destroyed.
                Icon icon = (Icon)Icon.FromHandle(fileInfo.hIcon).Clone();
                DestroyIcon(fileInfo.hIcon);
                return icon;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        private static extern nint SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(nint hIcon);

        private struct SHFILEINFO
        {
            public nint hIcon;
            public nint iIcon;
            public uint dwAttributes;
            /// <summary>
            /// The fixed lengths, 260 and 80 characters, set the struct's marshalled size, which is
            /// passed as cbSizeFileInfo.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Defines the <see cref="eIconSize" />
        /// </summary>
        public enum eIconSize
        {
            /// <summary>
            /// Defines the SIZE_SMALLICON
            /// </summary>
            SIZE_SMALLICON = 1,

            /// <summary>
            /// Defines the SIZE_LARGEICON
            /// </summary>
            SIZE_LARGEICON = 2,
        }
    }
}
