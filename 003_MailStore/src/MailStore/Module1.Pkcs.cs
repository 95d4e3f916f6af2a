using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

// S/MIME of the mail session (PkcsSession): the user's certificate and private key of the options and the correspondents'
// certificates of the key folder; CMS signature, encryption, decryption and check by the framework. A PkcsSession holds a
// handle to its certificates (the user's first), a KeyObject and a StackHandle are handles to a certificate and to a list.
internal partial class Module1
{
    static T Take<T>(IntPtr handle)
    {
        // The handle is freed after reading, so each handle is taken only once.
        GCHandle h = GCHandle.FromIntPtr(handle);
        T target = (T)h.Target;
        h.Free();
        return target;
    }

    static unsafe X509Certificate2Collection Certs(PkcsSession* s) => (X509Certificate2Collection)GCHandle.FromIntPtr(s->Obj).Target;

    /// <summary>
    /// Drops armour lines and header lines such as "Proc-Type: ...", then every character outside
    /// base64.
    /// </summary>
    static byte[] Pem(string text) => Convert.FromBase64String(Regex.Replace(Regex.Replace(text, "-----[^-]*-----|[A-Za-z-]+:[^\n]*", ""), "[^A-Za-z0-9+/=]", ""));

    // The primitive values (tag, bytes) of a DER structure in order.
    static List<KeyValuePair<int, byte[]>> Der(byte[] d, int at, int end, List<KeyValuePair<int, byte[]>> items)
    {
        while (at < end)
        {
            // Tags are one byte. The short-form length is under 0x80, and 0x82 means the next two
            // bytes hold it.
            int tag = d[at++], len = d[at++];
            if (len > 0x80) for (int n = len & 0x7f, i = len = 0; i < n; i++) len = len << 8 | d[at++];
            // Constructed values (bit 0x20) are entered, so only primitives land in the list, in
            // document order.
            if ((tag & 0x20) != 0) Der(d, at, at + len, items);
            else items.Add(new KeyValuePair<int, byte[]>(tag, d.Skip(at).Take(len).ToArray()));
            at += len;
        }
        return items;
    }

    // The RSA key of a PEM private key: PKCS#1, PKCS#8, or PKCS#8 encrypted with the password (PBES2: PBKDF2, AES or 3DES).
    static RSA Rsa(string pem, string password)
    {
        byte[] der = Pem(pem);
        List<KeyValuePair<int, byte[]>> items = Der(der, 0, der.Length, new List<KeyValuePair<int, byte[]>>());
        if (pem.Contains("ENCRYPTED"))
        {
            // In PBES2 the first octet string is the salt, the next-to-last is the IV and the last
            // is the encrypted key. The item before the IV is the cipher's OID.
            List<byte[]> oct = items.FindAll(i => i.Key == 4).ConvertAll(i => i.Value);
            byte[] iv = oct[oct.Count - 2], cipher = items[items.FindIndex(i => i.Value == iv) - 1].Value;
            bool sha256 = items.Exists(i => i.Key == 6 && i.Value.Length == 8 && i.Value[6] == 2 && i.Value[7] == 9);
            SymmetricAlgorithm alg = iv.Length == 8 ? (SymmetricAlgorithm)TripleDES.Create() : Aes.Create();
            // The AES key size comes from the OID's last byte: 2 gives 16 bytes, 22 gives 24 and
            // 42 gives 32. An 8-byte IV means 3DES with 24 bytes. The iteration count is the first
            // INTEGER.
            alg.Key = new Rfc2898DeriveBytes(password, oct[0], items.Find(i => i.Key == 2).Value.Aggregate(0, (a, b) => a << 8 | b), sha256 ? HashAlgorithmName.SHA256 : HashAlgorithmName.SHA1).GetBytes(iv.Length == 8 ? 24 : cipher[cipher.Length - 1] / 20 * 8 + 16);
            alg.IV = iv;
            der = alg.CreateDecryptor().TransformFinalBlock(oct[oct.Count - 1], 0, oct[oct.Count - 1].Length);
            items = Der(der, 0, der.Length, new List<KeyValuePair<int, byte[]>>());
        }
        // PKCS#8 wraps the PKCS#1 key in an octet string. PKCS#1 has none, and Value is then null.
        byte[] inner = items.Find(i => i.Key == 4).Value;
        if (inner != null) items = Der(inner, 0, inner.Length, new List<KeyValuePair<int, byte[]>>());
        // Gives version, n, e, d, p, q, dp, dq and qinv in order. The added zero byte keeps each
        // value positive.
        BigInteger[] v = items.FindAll(i => i.Key == 2).ConvertAll(i => new BigInteger(i.Value.Reverse().Concat(new byte[1]).ToArray())).ToArray();
        Func<BigInteger, byte[]> bytes = x => x.ToByteArray().Reverse().SkipWhile(b => b == 0).ToArray();
        // D, DP, DQ and InverseQ of full length (Mono's key import refuses the leading zero a shorter one gets): the same
        // key with D + λ(n), DP + p - 1, DQ + q - 1, InverseQ + p.
        BigInteger p1 = v[4] - 1, q1 = v[5] - 1;
        // k is the modulus length and h half of it rounded up: a 2048-bit key gives 256 and 128.
        int k = bytes(v[1]).Length, h = (k + 1) / 2;
        Func<int, BigInteger, int, byte[]> full = (i, add, l) => bytes(bytes(v[i]).Length < l ? v[i] + add : v[i]);
        RSA rsa = RSA.Create();
        rsa.ImportParameters(new RSAParameters { Modulus = bytes(v[1]), Exponent = bytes(v[2]), D = full(3, p1 * q1 / BigInteger.GreatestCommonDivisor(p1, q1), k), P = bytes(v[4]), Q = bytes(v[5]), DP = full(6, p1, h), DQ = full(7, q1, h), InverseQ = full(8, v[4], h) });
        return rsa;
    }

    // The S/MIME session: certificate (base64 DER or PEM) with its private key, and the certificates (*.pem, *.cer, *.crt)
    // of the folder; null when the certificate or the key cannot be read.
    internal static unsafe PkcsSession* PkcsOpen(string x509, string privateKey, string password, string folder)
    {
        X509Certificate2Collection certs = new X509Certificate2Collection();
        try
        {
            // The user's certificate goes first, and the signature, encryption and validity check
            // take index 0.
            X509Certificate2 own = new X509Certificate2(Pem(x509));
            certs.Add(string.IsNullOrEmpty(privateKey) ? own : own.CopyWithPrivateKey(Rsa(privateKey, password)));
        }
        catch (Exception)
        {
            return null;
        }
        if (Directory.Exists(folder))
            foreach (string file in Directory.GetFiles(folder).Where(f => Regex.IsMatch(f, "\\.(pem|cer|crt)$", RegexOptions.IgnoreCase)))
                try { certs.Add(new X509Certificate2(file)); } catch (CryptographicException) { }
        PkcsSession* s = (PkcsSession*)malloc((uint)sizeof(PkcsSession));
        s->Obj = Hold(certs);
        return s;
    }

    /// <summary>
    /// Drops the handle before freeing the block that holds it.
    /// </summary>
    internal static unsafe void PkcsClose(PkcsSession* s)
    {
        if (s == null) return;
        Drop(ref s->Obj);
        free(s);
    }

    static unsafe PkcsResult Out(byte[] cms, sbyte** result)
    {
        *result = (sbyte*)Marshal.StringToHGlobalAnsi(Convert.ToBase64String(cms));
        return new PkcsResult();
    }

    // Signature with the session's key: CMS SignedData holding the data and the certificate; base64 text.
    internal static unsafe PkcsResult PkcsTransform(PkcsSession* p0, byte* p1, int p2, sbyte** p3)
    {
        byte[] data = new byte[p2];
        Marshal.Copy((IntPtr)p1, data, 0, p2);
        SignedCms cms = new SignedCms(new ContentInfo(data));
        try
        {
            // The data is embedded, not detached, and only the signer's certificate is included.
            cms.ComputeSignature(new CmsSigner(Certs(p0)[0]) { IncludeOption = X509IncludeOption.EndCertOnly });
        }
        catch (CryptographicException)
        {
            return new PkcsResult { Code = -1 };
        }
        return Out(cms.Encode(), p3);
    }

    // Encryption (CMS EnvelopedData) for the keys of the stack (freed) and the session's own; base64 text. The data goes
    // DER-wrapped under a type other than "data", for the framework encrypts "data" inside an OCTET STRING other readers keep.
    internal static unsafe PkcsResult PkcsTransformForRecipients(PkcsSession* p0, byte* p1, int p2, StackHandle* p3, sbyte** p4)
    {
        if (p3 == null) return new PkcsResult { Code = -2 };
        // The user's own certificate is added as a recipient, so the sender can read the message
        // too.
        X509Certificate2Collection to = new X509Certificate2Collection(new X509Certificate2(Certs(p0)[0].RawData));
        // The stack and every key on it are consumed here, so their handles are no longer valid.
        foreach (IntPtr key in Take<List<IntPtr>>((IntPtr)p3)) to.Add(Take<X509Certificate2>(key));
        // Long-form length of 2 or 4 bytes: 300 bytes give 04 82 01 2C. PkcsOpenMessage removes
        // this header.
        int n = p2 > 0xffff ? 4 : 2;
        byte[] data = new byte[p2 + 2 + n];
        data[0] = 4;
        data[1] = (byte)(0x80 | n);
        for (int i = 0; i < n; i++) data[2 + i] = (byte)(p2 >> 8 * (n - 1 - i));
        Marshal.Copy((IntPtr)p1, data, 2 + n, p2);
        EnvelopedCms cms = new EnvelopedCms(new ContentInfo(new Oid("1.2.840.113549.1.7.2"), data));
        cms.Encrypt(new CmsRecipientCollection(SubjectIdentifierType.IssuerAndSerialNumber, to));
        return Out(cms.Encode(), p4);
    }

    // The certificate of an address among the session's; null when there is none.
    internal static unsafe KeyObject* PkcsFindKey(PkcsSession* p0, sbyte* p1)
    {
        string address = S(p1);
        foreach (X509Certificate2 cert in Certs(p0))
            if (string.Equals(cert.GetNameInfo(X509NameType.EmailName, false), address, StringComparison.OrdinalIgnoreCase))
                return (KeyObject*)Hold(new X509Certificate2(cert.RawData));
        return null;
    }

    internal static unsafe bool PkcsIsCertificateValid(PkcsSession* p0)
    {
        X509Certificate2 own = Certs(p0)[0];
        // Validity needs the private key and today within the certificate's dates, in local time.
        return own.HasPrivateKey && DateTime.Now >= own.NotBefore && DateTime.Now <= own.NotAfter;
    }

    // The keys of the recipients' addresses on a stack; null when one has no certificate.
    internal static unsafe StackHandle* PkcsKeys(PkcsSession* s, string recipients)
    {
        List<IntPtr> keys = new List<IntPtr>();
        foreach (Match m in Regex.Matches(recipients, "[^\\s<>,;\"]+@[^\\s<>,;\"]+"))
        {
            IntPtr address = Marshal.StringToHGlobalAnsi(m.Value);
            KeyObject* key = PkcsFindKey(s, (sbyte*)address);
            Marshal.FreeHGlobal(address);
            if (key == null)
            {
                // The keys found so far are freed, so a failed lookup leaks none. Text without any
                // address gives an empty stack, not null.
                keys.ForEach(k => GCHandle.FromIntPtr(k).Free());
                return null;
            }
            keys.Add((IntPtr)key);
        }
        return (StackHandle*)Hold(keys);
    }

    // The detached signature (multipart/signed) of a content checked: 1 valid, 2 not.
    internal static short PkcsCheckSignature(byte[] content, byte[] signature)
    {
        // Detached: the content is given and the signature carries none. CheckSignature(false)
        // checks the certificate chain too. Any decode or check failure gives 2.
        SignedCms cms = new SignedCms(new ContentInfo(content), true);
        try
        {
            cms.Decode(signature);
            cms.CheckSignature(false);
            return 1;
        }
        catch (CryptographicException)
        {
            return 2;
        }
    }

    // A CMS message opened: EnvelopedData decrypted with the session's key, SignedData checked (state 1: valid, 2: not);
    // the content (MIME text), or null.
    internal static unsafe string PkcsOpenMessage(PkcsSession* s, byte[] data, ref short state)
    {
        byte[] content;
        try
        {
            if (ContentInfo.GetContentType(data).Value == "1.2.840.113549.1.7.3")
            {
                // Decryption needs a session and the private key of one of its certificates. An
                // enveloped message leaves state untouched.
                if (s == null) return null;
                EnvelopedCms enveloped = new EnvelopedCms();
                enveloped.Decode(data);
                enveloped.Decrypt(Certs(s));
                content = enveloped.ContentInfo.Content;
            }
            else
            {
                SignedCms signed = new SignedCms();
                signed.Decode(data);
                content = signed.ContentInfo.Content;
                try { signed.CheckSignature(false); state = 1; } catch (CryptographicException) { state = 2; }
            }
        }
        catch (CryptographicException)
        {
            return null;
        }
        // Drops a leading octet string or sequence header: 2 bytes in short form, or 2 plus the
        // count of length bytes.
        int skip = content[0] != 4 && content[0] != 0x30 ? 0 : content[1] < 0x80 ? 2 : 2 + (content[1] & 0x7f);
        return Encoding.UTF8.GetString(content, skip, content.Length - skip);
    }
}
