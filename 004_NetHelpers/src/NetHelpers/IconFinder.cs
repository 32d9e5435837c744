/*
 * Gets the shell's small or large icon for a file's type through SHGetFileInfo and returns a
 * managed copy. SHFILEINFO mirrors the native structure the call fills; its icon handle is cloned
 * into an Icon, then freed with DestroyIcon, so the caller holds only the copy, or null.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;

namespace NetHelpers {
  public static class IconFinder {
    const uint SHGFI_ICON = 0X100;
    const uint SHGFI_LARGEICON = 0X0;
    const uint SHGFI_SMALLICON = 0X1;
    const uint SHGFI_USEFILEATTRIBUTES = 0X10;
    const uint FILE_ATTRIBUTE_NORMAL = 0X80;

    public static Icon GetFileIcon(string fileName, bool largeIcon = false) {
      string ext = Path.GetExtension(fileName);
      // Only the extension is kept; with SHGFI_USEFILEATTRIBUTES the shell resolves the icon by
      // type without opening the file, so the path need not exist.
      fileName = "*" + ext;
      SHFILEINFO shinfo = new SHFILEINFO();

      if (largeIcon) {
        SHGetFileInfo(fileName, FILE_ATTRIBUTE_NORMAL, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI_USEFILEATTRIBUTES | SHGFI_ICON | SHGFI_LARGEICON);
      }

      else {
        SHGetFileInfo(fileName, FILE_ATTRIBUTE_NORMAL, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHGFI_USEFILEATTRIBUTES | SHGFI_ICON | SHGFI_SMALLICON);
      }

      // The call's result is ignored; if no icon came back, hIcon stays zero, FromHandle throws
      // and null is returned. The shell's icon is copied, then released.
      try {
        Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
        DestroyIcon(shinfo.hIcon);
        return icon;
      } catch {
        return null;
      }
    }

    [DllImport("user32.dll")]
    private static extern bool DestroyIcon(IntPtr hIcon);

    [DllImport("shell32.dll")]
    private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
                                               ref SHFILEINFO psfi, uint cbSizeFileInfo,
                                               uint uFlags);
  }
}

namespace NetHelpers {
  [StructLayout(LayoutKind.Sequential)]
  public struct SHFILEINFO {
    public IntPtr hIcon;
    public int iIcon;
    public uint dwAttributes;
    /// <summary>
    /// Fixed buffers of 260 and 80 characters match the native layout that SHGetFileInfo writes
    /// into.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string szDisplayName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
    public string szTypeName;
  }
}
