using System;
using System.Windows.Forms;

namespace Sydavex.Snaptop {
/// <summary>
///  Entry point of the tray utility.
/// </summary>
public static class Program {
  /// <summary>Triple DES key of the stored e-mail password.</summary>
  public static readonly byte[] CryptoKey = {
    0x53, 0x6E, 0x61, 0x70, 0x74, 0x6F, 0x70, 0x2D, 0x53, 0x79, 0x64, 0x61,
    0x76, 0x65, 0x78, 0x2D, 0x4B, 0x65, 0x79, 0x2D, 0x32, 0x30, 0x30, 0x38};
  /// <summary>Triple DES initialisation vector of the stored password.</summary>
  public static readonly byte[] CryptoIV = {
    0x49, 0x56, 0x2D, 0x53, 0x6E, 0x61, 0x70, 0x21};

  [STAThread]
  public static void Main() {
    Application.EnableVisualStyles();
    Application.SetCompatibleTextRenderingDefault(false);
    Application.Run(new SnaptopForm());
  }// end method
}// end class
}// end namespace
