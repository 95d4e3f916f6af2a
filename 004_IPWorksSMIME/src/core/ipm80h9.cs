/*
 * Encrypts a whole buffer in one call with the ipm80h1 algorithm, which the error message names
 * RC2, using the given key, IV, key size and PKCS7 padding; it throws CryptographicException
 * instead when ipm80h4.q (FIPS mode) is set.
 */
using System;

using nsoftware.core;

namespace nsoftware.core {
internal class ipm80h9 {
  public static Byte[] a(Byte[] data, Byte[] key, Byte[] iv, int keyLength) {
    if (ipm80h4.q)
    throw new System.Security.Cryptography.CryptographicException("Symmetric algorithm \"RC2\" is not supported in FIPS compliance mode.");
    
    System.Security.Cryptography.ICryptoTransform transform = null;
    System.Security.Cryptography.SymmetricAlgorithm algorithm = new nsoftware.core.ipm80h1();
    ((nsoftware.core.ipm80h1) algorithm).KeySize = keyLength;
    algorithm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
    transform = algorithm.CreateEncryptor(key, iv);
    return transform.TransformFinalBlock(data, 0, data.Length);
  }
}
}
