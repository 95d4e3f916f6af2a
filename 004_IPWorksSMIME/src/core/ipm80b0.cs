/*
 * Reads a value under a current-user registry subkey as a string, returning an empty string when
 * the subkey is missing or the read fails.
 */
using System;
using nsoftware.core;

namespace nsoftware.core {
internal class ipm80b0 {
  public static String a(String path, String key) {
    return a(Microsoft.Win32.Registry.CurrentUser, path, key);
  }

  private static String a(Microsoft.Win32.RegistryKey root, String path, String valuename) {
    String result;
    Microsoft.Win32.RegistryKey subkeys = root.OpenSubKey(path);
    if (subkeys == null) { // Subkey does not exist.
      return String.Empty;
    }
    try {
      // A missing value makes GetValue return null, so ToString throws and the catch returns an
      // empty string.
      result = subkeys.GetValue(valuename).ToString();
    }
    catch (Exception) {
      result = String.Empty;
    }
    return result;
  }
}
}
