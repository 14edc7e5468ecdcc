/*
 * P/Invoke declarations for window menus, the foreground window's bounds and copying pixels
 * between device contexts.
 */
using System;
using System.Runtime.InteropServices;

namespace Sydavex.Snaptop {
/// <summary>
///  Windows API calls into user32.dll and gdi32.dll.
/// </summary>
public static class Win32 {
  /// <summary>
  /// Sequential layout keeps the field order of the native RECT that GetWindowRect fills.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct Rect {
    public int left;
    public int top;
    public int right;
    public int bottom;

    /// <summary>
    /// Right and bottom are exclusive, so a left of 100 and a right of 900 give a width of 800.
    /// </summary>
    public int Width {
      get { return right - left; }
    }

    public int Height {
      get { return bottom - top; }
    }
  }// end struct

  [DllImport("user32.dll")]
  public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

  [DllImport("user32.dll")]
  public static extern bool DeleteMenu(IntPtr hMenu, int uPosition, int uFlags);

  [DllImport("user32.dll")]
  public static extern IntPtr GetForegroundWindow();

  [DllImport("user32.dll", SetLastError = true)]
  public static extern bool GetWindowRect(IntPtr hWnd, ref Rect lpRect);

  /// <summary>
  /// A DC made here must be released with DeleteDC; the other parameters stay IntPtr so IntPtr.Zero
  /// can pass null.
  /// </summary>
  [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
  public static extern IntPtr CreateDC(IntPtr lpszDriver, string lpszDevice,
    IntPtr lpszOutput, IntPtr lpInitData);

  [DllImport("gdi32.dll", SetLastError = true)]
  public static extern bool StretchBlt(IntPtr hdcDest, int nXOriginDest,
    int nYOriginDest, int nWidthDest, int nHeightDest, IntPtr hdcSrc,
    int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc,
    uint dwRop);

  [DllImport("gdi32.dll")]
  public static extern bool DeleteDC(IntPtr hdc);
}// end class
}// end namespace
