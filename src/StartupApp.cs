using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Sydavex.Snaptop {
/// <summary>
///  Starts the program with the user's session through the registry's Run key.
/// </summary>
public static class StartupApp {
  private const string KEY_RUN =
    "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
  private const string NAME_RUN = "Snaptop";

  public static bool IsStartupApp() {
    using(RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_RUN)) {
      return key != null && key.GetValue(NAME_RUN) != null;
    }
  }// end method

  /// <returns>false when the registry cannot be written</returns>
  public static bool SetStartupApp() {
    try {
      using(RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY_RUN)) {
        key.SetValue(NAME_RUN, "\"" + Application.ExecutablePath + "\"");
      }
      return true;
    } catch(Exception) {
      return false;
    }// end try/catch
  }// end method

  public static void RemoveStartupApp() {
    using(RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_RUN, true)) {
      if(key != null) {
        key.DeleteValue(NAME_RUN, false);
      }
    }
  }// end method
}// end class
}// end namespace
