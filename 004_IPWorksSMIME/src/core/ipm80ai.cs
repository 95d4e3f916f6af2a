/*
 * Encrypts data in one call with the triple-DES algorithm from ipm80g9.d and PKCS7 padding, using
 * a copy of IVData as the IV, and returns the ciphertext.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.core
{
  internal class ipm80ai
  {
    public static byte[] a(byte[] data,byte[] KeyData,byte[] IVData)
    {
      ICryptoTransform transform = null;
      SymmetricAlgorithm algorithm = ipm80g9.d("3des");
      algorithm.Padding = PaddingMode.PKCS7;
      byte[] ivCopy = new byte[IVData.Length];
      Array.Copy(IVData,0,ivCopy,0,IVData.Length);
      transform = algorithm.CreateEncryptor(KeyData,ivCopy);
      return transform.TransformFinalBlock(data,0,data.Length);
    }
  }
}
