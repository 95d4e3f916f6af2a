/*
 * Loads a password-protected certificate and key store and answers certificate and private-key
 * requests. d2 stores the password in acn, the store in acs and its type in acq, and reads the
 * whole file when the type is 2. It then walks the outer content list: plain entries go straight
 * to ParseSafeContents, and encrypted ones are first decrypted by DecryptPbe with keys derived
 * from acn. Certificate bags go to the inherited aco list and key bags to keyBags, still
 * encrypted. d6, eb and ef decrypt a key bag only when asked and record its algorithm in
 * keyAlgorithm. eh generates a new store and writes it to the file or to acs.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
internal class ipm80fw :ipm80aq
{
  /// <summary>
  /// Overwritten with the algorithm identifier of each private key that is decrypted; d6 reads it
  /// right after DecryptPrivateKey sets it.
  /// </summary>
  private String keyAlgorithm = ipm80h4.km;
  private j2cs.ipm80i keyBags = new j2cs.ipm80i();

  protected internal ipm80fw(){}
          
  public override void d2(int level,byte[] buff,String msg)
  {
    acn = msg;
    acs = ipm80dl.h(buff);
    acq = level;
    // Type 2 means buff holds a file name, and the file's bytes then replace buff before parsing.
    if (level == 2)
    {
      j2cs.ipm80f file = new j2cs.ipm80f(ipm80dl.b(buff));
      // When file.g() is false the method returns, leaving the store empty, and raises no error.
      if (!file.g())
        return;
      ipm80ee contents;
      byte[] buffer;
      contents = new ipm80ee();
      buffer = new byte[65536];
      int rlen = 0;
      try
      {
        j2cs.ipm80c r = new j2cs.ipm80c(file);

        // Reads in 64 KB chunks; with off 0, the end index rlen equals the number of bytes
        // appended.
        while ((rlen = r.a0(buffer)) > 0)
          contents.b(buffer,0,rlen);
        r.d0();
      }
      catch(Exception)
      {
        throw new ipm80o(305,"Could not read file (" + file.h() + ").");
      }
      buff = contents.e();
    }
    else
    {
      // An empty in-memory store is left empty rather than parsed.
      if (buff.Length == 0)
        return;
    }

    ParseAuthenticatedSafe(buff);
  }

  private void ParseAuthenticatedSafe(byte[] c)
  {
    ipm80cq mime = new ipm80cq();

    mime.a(c);

    ipm80bi ipos = new ipm80bi();
    // If the outer content is not of type ipm80v, ipos stays empty and nothing is loaded.
    if (mime.b.b.aez is ipm80v)
    {ipos.a(((ipm80v) mime.b.b.aez).a);
    }

    for (int i = 0; i < ipos.a.a(); i++)
    {
      ipm80i5 contentInfo = (ipm80i5) ipos.a.d(i);
      if (contentInfo.b.aez is ipm80v)
      {ParseSafeContents(((ipm80v) contentInfo.b.aez).a);
      }
      else if (contentInfo.b.aez is ipm80ez)
      {
        ipm80ez env = (ipm80ez) contentInfo.b.aez;
        String algorithmOid = env.b.b.a.a;
        ipm80d9 algorithmParams = env.b.b.b;
        // Encrypted entries are decrypted with the password and the entry's own algorithm
        // identifier and parameters; entries of any other type are skipped.
        byte[] decrypted = DecryptPbe(env.b.c.a,algorithmOid,algorithmParams);

        ParseSafeContents(decrypted);
      }
    }
  }

  private void ParseSafeContents(byte[] data)
  {
    ipm80b8 safeContents = new ipm80b8();
    safeContents.a(data);

    for (int i = 0; i < safeContents.a.a(); i++)
    {
      ipm80c9 info = (ipm80c9) safeContents.a.d(i);
      if (info.b.aez is ipm80cw)
      {
        ipm80cw envEnt = (ipm80cw) info.b.aez;
        // Only bags whose type equals ipm80ff.t are loaded as certificates; other types are
        // ignored.
        if (envEnt.a.a.Equals(ipm80ff.t))
        {
          ipm80ds cert = new ipm80ds();
          cert.a(((ipm80hn)envEnt.b.aez).a);

          ipm80g1 certBag = new ipm80g1();
          // Certificate bags keep only the ipm80ff.s attribute. Key bags below keep it too, and
          // FindKeyBag matches it against an alias.
          certBag.a = GetAttribute(info.c.aes,ipm80ff.s);
          certBag.b = cert;
          aco.Add(certBag);
        }
      }
      else if (info.b.aez is ipm80bf)
      {
        ipm80cz bag = new ipm80cz();
        bag.a = GetAttribute(info.c.aes,ipm80ff.s);
        // Key bags also keep the ipm80ff.r attribute, which d8 returns.
        bag.b = GetAttribute(info.c.aes,ipm80ff.r);
        bag.c = (ipm80bf) info.b.aez;
        keyBags.Add(bag);
      }
    }
  }

  private String GetAttribute(j2cs.ipm80i attributes,String type)
  {
    for (int i = 0; i < attributes.a(); i++)
    {
      ipm80hm attr = (ipm80hm) attributes.d(i);
      if (attr.a.a.Equals(type))
      {
        ipm80d9 par = (ipm80d9) attr.b.aet.d(0);
        byte[] data = par.jd;
        // The first matching attribute with the expected tag wins: tag 4 values go through
        // ipm80dl.e, and tag 30 values are decoded as UTF-16BE. A match with any other tag is
        // passed over.
        if (type.Equals(ipm80ff.s) && par.jc == 4)
          return "" + ipm80dl.e(data,0,data.Length);
        else if (type.Equals(ipm80ff.r) && par.jc == 30)
          return ipm80dl.a(par.jd,"UTF-16BE");
      }
    }
    return ipm80h4.km;
  }

  public override String d9(String address,byte[] cert)
  {
    ipm80g1 r = null;
    // Scans every certificate, so the last match wins and "*" selects the last one. A certificate
    // whose bytes equal cert is taken even when its text does not contain address.
    for (int i = 0; i < aco.a(); i++)
    {
      ipm80g1 tr = (ipm80g1) aco.d(i);
      if (address.Equals("*"))
      {
        r = tr;
      }
      else
      {
        if (g(tr.b).IndexOf(address) > -1)
        {
          r = tr;
        }
      }
      if (ipm80dl.a(cert,d(tr.b)))
      {
        r = tr;
      }
    }
    if (r == null)
      return ipm80h4.km;
    return ipm80aq.a(r.b);
  }

  private byte[] DecryptPbe(byte[] data,String type,ipm80d9 algorithmParams)
  {
    int keyLen = 0;
    // keyLen is in bits and stays 0 for an unknown identifier; in that case no branch below
    // decrypts and ipm80h4.b is returned.
    if (type.Equals(ipm80ff.u))
      keyLen = 128;
    else if (type.Equals(ipm80ff.v))
      keyLen = 40;
    else if (type.Equals(ipm80ff.w))
      keyLen = 192;
    else if (type.Equals(ipm80ff.x))
      keyLen = 128;
    else if (type.Equals(ipm80ff.y))
      keyLen = 128;
    else if (type.Equals(ipm80ff.z))
      keyLen = 40;
      
    byte[] parameters = algorithmParams.d();

    ipm80p pbeAlg = new ipm80p();
    pbeAlg.a(parameters);
      
    ipm80cx keyDerivation = new ipm80cx();
    keyDerivation.a(pbeAlg.a.a);
    keyDerivation.a("SHA1");
    keyDerivation.b(acn);
      
    try
    {
      // The key is keyLen/8 bytes (24 bytes for 192 bits) and the IV is 8 bytes. Both are derived
      // with SHA1 from the password in acn and the decoded parameters.
      byte[] dk = keyDerivation.a(pbeAlg.b.a,keyLen/8);
      byte[] iv = keyDerivation.c(pbeAlg.b.a,8);
      System.Security.Cryptography.ICryptoTransform decryptor = null;
      System.Security.Cryptography.SymmetricAlgorithm algorithm;

      if (type.Equals(ipm80ff.u) || type.Equals(ipm80ff.v))
      {
        return ipm80f9.a(data,dk);
      }
      else if (type.Equals(ipm80ff.w) || type.Equals(ipm80ff.x))
      {
        algorithm = ipm80g9.d("3des");
        ipm80g9.a(algorithm,System.Security.Cryptography.PaddingMode.PKCS7);
        ipm80g9.a(algorithm,System.Security.Cryptography.CipherMode.CBC);
        decryptor = algorithm.CreateDecryptor(dk,iv);
        return decryptor.TransformFinalBlock(data,0,data.Length);
      }
      else if (type.Equals(ipm80ff.y) || type.Equals(ipm80ff.z))
      {
        algorithm = ipm80g9.d("rc2");
        ipm80g9.a(algorithm,System.Security.Cryptography.PaddingMode.PKCS7);
        ipm80g9.a(algorithm,System.Security.Cryptography.CipherMode.CBC);
        // keyLen is also handed to ipm80g9.a here, so the rc2 object is configured with 40 or 128
        // according to the identifier.
        ipm80g9.a(algorithm,keyLen);

        decryptor = algorithm.CreateDecryptor(dk,iv);
        return decryptor.TransformFinalBlock(data,0,data.Length);
      }
 
      return ipm80h4.b;
    }
    catch (Exception)
    {
      // Every failure during derivation or decryption is reported as a wrong password, error 271.
      throw new ipm80o(271,"Cannot open certificate store: The specified password is not correct.");
    }
  }
  
  public override void d5(String seed)
  {
    throw (new ipm80o(702,"Not implemented."));
  }

  private ipm80cz FindKeyBag(String alias)
  {
    for (int i = 0; i < keyBags.a(); i++)
    {
      ipm80cz bp = (ipm80cz) keyBags.d(i);
      // Returns the first bag whose ipm80ff.s attribute equals alias, or null.
      if (bp.a.Equals(alias))
      {
        return bp;
      }
    }
    return null;
  }

  public override String d6(String alias,String format)
  {
    ipm80cz key = FindKeyBag(alias);
    if (key == null)
    {
      throw new ipm80o(289,"Unable to parse private key");
    }

    try
    {
      byte[] encoded = DecryptPrivateKey(key.c);
      if (keyAlgorithm.Equals(ipm80ff.c))
      {
        // Encodes the key bytes with the label "RSA PRIVATE KEY" through ipm80dl.c. Any other
        // algorithm gives "", and any exception becomes error 289.
        return ipm80dl.b(ipm80dl.c(encoded,"RSA PRIVATE KEY"));
      }
      else if (keyAlgorithm.Equals(ipm80ff.a))
      {
        return ipm80dl.b(ipm80dl.c(encoded,"DSA PRIVATE KEY"));
      }
      return "";
    }
    catch (Exception)
    {
      throw new ipm80o(289,"Unable to parse private key");
    }
  }

  private byte[] DecryptPrivateKey(ipm80bf bi)
  {
    byte[] decrypted = null;
    if (bi != null)
    {
      String algorithmOid = bi.a.a.a;
      ipm80d9 algorithmParams = bi.a.b;
      decrypted = DecryptPbe(bi.b.a,algorithmOid,algorithmParams);
    }
    ipm80cf privateKeyInfo = new ipm80cf();
    privateKeyInfo.a(decrypted);
    keyAlgorithm = privateKeyInfo.b.a.a;
    if (keyAlgorithm.Equals(ipm80ff.c))
    {
      byte[] keyData = ipm80dl.h(privateKeyInfo.c.a);
      privateKeyInfo = new ipm80cf();
      // The RSA key info is rebuilt from version 0, the algorithm identifier and the key bytes
      // only, so other fields of the decrypted structure are not carried into the re-encoded
      // result.
      privateKeyInfo.a.a = 0;
      privateKeyInfo.b.a.a = keyAlgorithm;
      privateKeyInfo.c.a = keyData;
      return ipm80dl.h(privateKeyInfo.d());
    }
    else if (keyAlgorithm.Equals(ipm80ff.a))
    {
      // DSA key info is returned as decrypted, without re-encoding.
      return ipm80dl.h(decrypted);
    }
    return null;
  }

  public override bool d7(String alias)
  {
    return (FindKeyBag(alias) != null);
  }

  public override String d8(String alias)
  {
    ipm80cz bag = FindKeyBag(alias);
    return ((bag == null) ? ipm80h4.km : bag.b);
  }

  public override int ef()
  {
    // Only the first key bag is examined. It returns 1 for algorithm ipm80ff.c, 2 for ipm80ff.a,
    // and -1 when there are no bags or another algorithm; keyAlgorithm is updated as well.
    if (keyBags.a() > 0)
    {
      ipm80bf keyBag = ((ipm80cz) keyBags.d(0)).c;
      byte[] keyInfoData = null;
      String algorithmOid = keyBag.a.a.a;
      ipm80d9 algorithmParams = keyBag.a.b;
      keyInfoData = DecryptPbe(keyBag.b.a,algorithmOid,algorithmParams);
      ipm80cf privateKeyInfo = new ipm80cf();
      privateKeyInfo.a(keyInfoData);
      keyAlgorithm = privateKeyInfo.b.a.a;
      if (keyAlgorithm.Equals(ipm80ff.c))
      {
        return 1;
      }
      else if (keyAlgorithm.Equals(ipm80ff.a))
      {
        return 2;
      }
    }
    return -1;
  }

  public override ipm80gj eb(String alias,String format)
  {
    ipm80cz bp = FindKeyBag(alias);
    if (bp == null)
    {
      throw new ipm80o(289,"Unable to parse private key");
    }

    try
    {
      byte[] keyInfoData = null;
      if (bp.c != null)
      {
        String algorithmOid = bp.c.a.a.a;
        ipm80d9 algorithmParams = bp.c.a.b;
        keyInfoData = this.DecryptPbe(bp.c.b.a,algorithmOid,algorithmParams);
      }
      ipm80cf privateKeyInfo = new ipm80cf();
      privateKeyInfo.a(keyInfoData);
      keyAlgorithm = privateKeyInfo.b.a.a;
      if (keyAlgorithm.Equals(ipm80ff.c))
      {
        ipm80e3 rsaKey;
        rsaKey = new ipm80e3();
        rsaKey.a(privateKeyInfo.c.a);
        // The eight integer fields of the RSA key, in order b through i, are each wrapped as
        // ipm80eh(1, ...) to form the ipm80gu key.
        ipm80eh b0 = new ipm80eh(1,rsaKey.b.a);
        ipm80eh b1 = new ipm80eh(1,rsaKey.c.a);
        ipm80eh b2 = new ipm80eh(1,rsaKey.d.a);
        ipm80eh b3 = new ipm80eh(1,rsaKey.e.a);
        ipm80eh b4 = new ipm80eh(1,rsaKey.f.a);
        ipm80eh b5 = new ipm80eh(1,rsaKey.g.a);
        ipm80eh b6 = new ipm80eh(1,rsaKey.h.a);
        ipm80eh b7 = new ipm80eh(1,rsaKey.i.a);
        ipm80i9 key = new ipm80gu(b0,b1,b2,b3,b4,b5,b6,b7);
        ipm80ik keyFactory;
        keyFactory = ipm80ik.a("RSA");
        return keyFactory.eo(key);
      }
      else if (keyAlgorithm.Equals(ipm80ff.a))
      {
        ipm80em dsaParams;
        dsaParams = new ipm80em();
        // DSA domain parameters come from the algorithm parameters and the private value from the
        // key bytes. The private value is passed first, then the three parameters.
        dsaParams.a(privateKeyInfo.b.b.d());
        ipm80b5 private_data_format;
        private_data_format = new ipm80b5();
        private_data_format.a(privateKeyInfo.c.a);
        ipm80eh b0 = new ipm80eh(1,private_data_format.a);
        ipm80eh b1 = new ipm80eh(1,dsaParams.a.a);
        ipm80eh b2 = new ipm80eh(1,dsaParams.b.a);
        ipm80eh b3 = new ipm80eh(1,dsaParams.c.a);
        ipm80i9 secret_key = new ipm80u(b0,b1,b2,b3);
        ipm80ik keyFactory;
        keyFactory = ipm80ik.a("DSA");
        return keyFactory.eo(secret_key);
      }
      // An unknown algorithm returns null; format is ignored, and any exception becomes error 289.
      return null;
    }
    catch (Exception)
    {
      throw new ipm80o(289,"Unable to parse private key");
    }
  }

  public override ipm80ih ec(String alias,byte[] cert)
  {
    // Selects a certificate by the same rules as d9 but returns i(r.b), or null when none matches.
    ipm80g1 r = null;
    for (int i = 0; i < aco.a(); i++)
    {
      ipm80g1 tr = (ipm80g1) aco.d(i);
      if (alias.Equals("*"))
      {
        r = tr;
      }
      else
      {
        if (g(tr.b).IndexOf(alias) > -1)
        {
          r = tr;
        }
      }
      if (ipm80dl.a(cert,d(tr.b)))
      {
        r = tr;
      }
    }
    if (r == null)
      return null;
    else
      return i(r.b);
  }

  public override void eh(String dn,int keySize,int certExpiration,ipm80d2 certificateOptions,ipm80ag signatureHashAlgorithm,j2cs.ipm80i certExtensions,String friendlyName,int duration)
  {
    try
    {
      byte[] nb = ipm80hy.a(dn,keySize,acn,certExpiration,certificateOptions,signatureHashAlgorithm,certExtensions,duration);
      // For type 2 the generated store goes to the file named by acs; otherwise it replaces acs
      // itself. Errors become error 291.
      if (acq == 2)
      {
        j2cs.ipm80d output;
        output = new j2cs.ipm80d(ipm80dl.b(acs));
        output.dy(nb);
        output.d0();
      }
      else
      {
        acs = ipm80dl.h(nb);
      }
    }
    catch (Exception e)
    {
      throw new ipm80o(291,ipm80o.c(e));
    }
  }

}

/// <summary>
/// Holds one key bag: a is the ipm80ff.s attribute used as the lookup alias, b is the ipm80ff.r
/// attribute, and c is the still-encrypted key.
/// </summary>
internal class ipm80cz
{
  internal String a = ipm80h4.km;
  internal String b = ipm80h4.km;
  internal ipm80bf c = null;
  public ipm80cz()
  {
  }
}

}
