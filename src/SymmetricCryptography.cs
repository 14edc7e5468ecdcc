using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Sydavex.Snaptop {
/// <summary>
///  Encrypts text to a Base64 string that the settings can store, and back.
/// </summary>
public class SymmetricCryptography<T> where T : SymmetricAlgorithm, new() {
  /// <summary>
  /// Held as given; decrypting needs the same key and IV that encrypted.
  /// </summary>
  private readonly byte[] _key;
  private readonly byte[] _iv;

  public SymmetricCryptography(byte[] key, byte[] iv) {
    _key = key;
    _iv = iv;
  }

  public string Encrypt(string plainText) {
    byte[] data = Encoding.UTF8.GetBytes(plainText);
    return Convert.ToBase64String(Transform(data, true));
  }// end method

  public string Decrypt(string cipherText) {
    byte[] data = Convert.FromBase64String(cipherText);
    return Encoding.UTF8.GetString(Transform(data, false));
  }// end method

  private byte[] Transform(byte[] data, bool encrypt) {
    using(T algorithm = new T())
    using(ICryptoTransform transform = encrypt ?
        algorithm.CreateEncryptor(_key, _iv) :
        algorithm.CreateDecryptor(_key, _iv))
    using(MemoryStream stream = new MemoryStream()) {
      // Disposing the CryptoStream writes the final padded block; the stream is read only after
      // that, or the last block would be missing.
      using(CryptoStream crypto =
          new CryptoStream(stream, transform, CryptoStreamMode.Write)) {
        crypto.Write(data, 0, data.Length);
      }
      return stream.ToArray();
    }
  }// end method
}// end class
}// end namespace
