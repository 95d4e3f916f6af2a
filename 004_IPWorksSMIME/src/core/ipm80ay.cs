/*
 * Wraps a certificate store and one selected certificate around native handles, and hands every
 * operation for store types 6 and above to the base class. The store handle is in aff, the
 * selected certificate is in certContext, and acq holds the store type recorded by the opener. A
 * caller first opens a store through d2 or the internal a(storeType, …) overload. It then selects
 * a certificate with d4, which sets certContext. Later calls read that selection: key export,
 * chain walk, deletion, signing. d3 releases both handles and must run before a store is reopened,
 * which the opener does itself; the two PFX paths set afg so that d3 also runs the extra ipm80l.p
 * release.
 */
using System;
using nsoftware.core;
using nsoftware.core.j2cs;
using nsoftware.Sys.Internal.Public;
using System.Collections;

namespace nsoftware.core {
using ipm80l = nsoftware.Sys.Internal.Public.ipm80l;
internal class ipm80ay : ipm80aq, ipm80be {
    /// <summary>
    /// Native store handle. It stays IntPtr.Zero when no store data was given or after d3, and
    /// a(encodingType, …) and a(subject) then fall back to certContext alone.
    /// </summary>
    protected IntPtr aff = IntPtr.Zero;
    /// <summary>
    /// Set only when the store came from PFX-style data (store types 2/3 or ImportKeyIntoStore).
    /// While it is true, d3 calls ipm80l.p on aff before closing it; ej clears it on a temporary
    /// instance so that call is skipped.
    /// </summary>
    public bool afg = false;
    /// <summary>
    /// Selected certificate handle, owned by this instance. LoadCertificate, ee and d5 replace it,
    /// and d3 releases it and zeroes it.
    /// </summary>
    private IntPtr certContext = IntPtr.Zero;
    internal string afi = ipm80h4.km;
    private ipm80i propertyList = new ipm80i();
    /// <summary>
    /// Set by ek so that SignCertInfo looks for the issuer in that certificate's own store rather
    /// than in this one.
    /// </summary>
    private ipm80d2 issuerCertificate = null;
    
        
    public ipm80ay() {
    }
    
    /// <summary>
    /// When disposing, the native handles are released through d3 before the base class runs its
    /// own cleanup.
    /// </summary>
    public override void d1(bool dispose) {
        if (dispose) {
            d3();
        }
        base.d1(dispose);
    }
        
    public int b() {          
        return acq;
    }
    
    /// <summary>
    /// For native store types, -1 means a certificate is selected and its key type is still to be
    /// found (GetKeyType resolves it); 0 means nothing is selected.
    /// </summary>
    public override int ef() {
        if (acq >= 6) {
            return base.ef();
        }
        if (certContext != IntPtr.Zero) {
            return -1;
        }
        return 0;
    }
        
    /// <summary>
    /// Builds a chain from the selected certificate and returns one ipm80d2 per chain element, each
    /// carrying the store type, store data, password and the element's subject. With no selection
    /// the result is an empty array.
    /// </summary>
    public override ipm80d2[] eg(string filter) {
        if (acq >= 6) {
            return base.eg(filter);
        }
        ArrayList certificates = new ArrayList();
        IntPtr certHandle = this.ed();
        if (certHandle != IntPtr.Zero) {
            IntPtr chainContext = IntPtr.Zero;
            try {
                // Chain building failures are rethrown as error 274. The chain context is created
                // outside the try/finally below, so a failed build has nothing to release.
                chainContext = Sys.Internal.Public.ipm80n.j(certHandle);
            } catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 274, ex.Message);
            }
            try {
                IntPtr chain = Sys.Internal.Public.ipm80n.i(chainContext);
                int chainCount = Sys.Internal.Public.ipm80n.h(chainContext);
                // Outer loop walks the simple chains, advancing with ipm80n.g. The inner loop
                // walks each chain's elements with ipm80n.c and stops early if an element has no
                // certificate.
                for (int i = 0; i < chainCount; i++) {
                    IntPtr element = Sys.Internal.Public.ipm80n.f(chain);
                    int elementCount = Sys.Internal.Public.ipm80n.e(chain);
                    for (int j = 0;
                        j < elementCount && (Sys.Internal.Public.ipm80n.d(element) != IntPtr.Zero); j++) {
                        IntPtr elementCert = Sys.Internal.Public.ipm80n.d(element);
                        string subject = ipm80l.c(elementCert);
                        certificates.Add(new ipm80d2(acq, acs, acn, subject));
                        element = Sys.Internal.Public.ipm80n.c(element);
                    }
                    chain = Sys.Internal.Public.ipm80n.g(chain);
                }
            } finally {
                // The chain context is released even when reading a subject throws partway through
                // the walk.
                if (chainContext != IntPtr.Zero) {
                    ipm80ae.b(chainContext);
                }
            }
        }
        return (ipm80d2[]) (certificates.ToArray(typeof(ipm80d2)));
    }
        
    internal IntPtr c() {
        return aff;
    }
    
    public override void d2(int storeType, byte[] store, string password) {
        if (storeType >= 6) {
            base.d2(storeType, store, password);
            return;
        }
        // Store types below 6 are always opened writable from here; only internal callers can ask
        // for read-only.
        this.a(storeType, store, password, false);
    }

    internal void a(int storeType, byte[] store, string password, bool readOnly) {
        // Releases any previously open store and selection first, so reopening on the same
        // instance does not leak the old handles.
        d3();
        if (storeType == 4 || storeType == 5) {
            string message = "Functionality not available: cannot open certificate store type \"" + storeType + "\" in Windows.";
            throw new ipm80o(702, message);
        }
        // With null store data no native store is opened and aff stays zero, but the type, data
        // and password are still recorded below.
        if (store != null) {
            switch (storeType) {
                case 0 :
                case 1 :
                    // The flag word is built from bits: one bit picks type 0 or type 1, another is
                    // added for read-only, and 0x4000 is always set. For example, type 1 read-only
                    // gives 0x20000 | 0x8000 | 0x4000 = 0x2C000.
                    int flags = 0;
                    if (storeType == 0) {
                        flags |= 0x10000;
                    }
                    else {
                        flags |= 0x20000;
                    }
                    if (readOnly) {
                        flags |= 0x8000;
                    }
                    flags |= 0x4000;
                    aff = ipm80g4.a(flags, ipm80dl.b(store));
                    break;
                case 2 :
                case 3 :
                    OperatingSystem os = Environment.OSVersion;
                    if ((os.Platform == PlatformID.WinCE) && (os.Version.Major < 5)) {
                        string message = "Functionality not available: PFX stores are not supported on Windows CE before version 5.0.";
                        throw new ipm80o(702, message);
                    }
                    // Type 3 bytes are used as given, while type 2 bytes first go through
                    // ipm80hy.a(ipm80dl.b(store)). Data that fails the ipm80dl.c check is then
                    // converted with ipm80dl.b(1, …) before the open.
                    byte[] data = store;
                    if (storeType == 2) {
                        data = ipm80hy.a(ipm80dl.b(store));
                    }
                    if (!ipm80dl.c(data)) {
                        data = ipm80dl.b(1, data);
                    }
                    try {
                        aff = ipm80l.a(data, password);
                    }
                    catch (Sys.Internal.Public.ipm80aa ex) {
                        throw new ipm80o(ex, 271, ex.Message);
                    }
                    // Marks the store as PFX-opened so that d3 performs the matching ipm80l.p
                    // release.
                    afg = true;
                    break;
            }
        }
        // These fields are recorded only after a successful open. b() returns acq, and eg and the
        // acq >= 6 checks elsewhere read it.
        acq = storeType;
        acs = store;
        acn = password;
    }
    
    public override ipm80ag d4(string subject, byte[] encoded) {
        // Subject and encoded bytes are recorded before the type check, so both paths see them and
        // ed can later use acp for lookup.
        acp = subject;
        acr = ipm80dl.h(encoded);
        if (acq >= 6) {
            return base.d4(subject, encoded);
        }
        return this.LoadCertificate(this.a(subject, encoded));
    }
    
    /// <summary>
    /// Looks a certificate up in aff by subject and, when encoded bytes are given, by those bytes
    /// after ipm80hy.c. Lookup failures surface as error 272.
    /// </summary>
    public IntPtr a(string subject, byte[] encoded) {
        try {
            if ((encoded != null) && (encoded.Length > 0)) {
                encoded = ipm80hy.c(encoded);
            }
            return ipm80l.a(aff, subject, encoded);
        }
        catch (Sys.Internal.Public.ipm80aa ex) {
            throw new ipm80o(ex, 272, ex.Message);
        }
    }

    
    /// <summary>
    /// Stores the handle as the current selection even when it is zero. In that case an empty
    /// ipm80ag is returned and later key calls find nothing selected.
    /// </summary>
    private ipm80ag LoadCertificate(IntPtr handle) {
        certContext = handle;
        ipm80ag info = new ipm80ag();
        if (handle == IntPtr.Zero) {
            return info;
        }
        byte[] encoded = ipm80l.o(handle);
        info.a(encoded);
        info.f(ipm80l.n(handle));
        info.e(ipm80l.m(handle));
        info.a(this.GetExtensions(handle));
        info.h(ipm80l.i(handle));
        info.b(ipm80l.f(handle));
        info.a(ipm80l.g(handle));
        info.c(ipm80l.d(handle));
        info.a(ipm80l.e(handle));
        info.j(ipm80l.c(handle));
        // The MD5 and SHA1 fingerprints are computed over the same encoded bytes that were loaded
        // into info above.
        info.d(ipm80hy.a("MD5", encoded));
        info.i(ipm80hy.a("SHA1", encoded));
        info.k(ipm80l.a(handle));
        return info;
    }
    
    
    /// <summary>
    /// Key type codes: 1 when the key algorithm equals ipm80d2.kx, 2 when it equals ipm80d2.ky, 0
    /// when no algorithm is reported, and 0xff for anything else. When ef reports 0 (nothing
    /// selected) that value is returned unchanged.
    /// </summary>
    private int GetKeyType(IntPtr handle) {
        int keyType = this.ef();
        if (keyType == -1) {
            string algorithm = ipm80l.f(handle);
            if (algorithm == null) {
                keyType = 0;
            }
            else if (algorithm.Equals(ipm80d2.kx)) {
                keyType = 1;
            }
            else if (algorithm.Equals(ipm80d2.ky)) {
                keyType = 2;
            }
            else {
                keyType = 0xff;
            }
        }
        return keyType;
    }
    
    
    /// <summary>
    /// Falls back to ipm80h4.b when no key object can be built, such as a zero handle or a key type
    /// other than 1 or 2.
    /// </summary>
    private byte[] GetPublicKeyBytes(IntPtr handle) {
        byte[] result = ipm80h4.b;
        ipm80ih publicKey = this.GetPublicKey(handle);
        if (publicKey != null) {
            result = publicKey.df();
        }
        return result;
    }
    
    
    private ipm80ih GetPublicKey(IntPtr handle) {
        ipm80ih result = null;
        if (handle != IntPtr.Zero) {
            Sys.Internal.Public.ipm80c keyInfo = ipm80l.b(handle);
            int keyType = this.GetKeyType(handle);
            byte[] keyData = ipm80l.a(keyInfo);
            if (keyType == 1) {
                result = new RsaPublicKey(keyData);
            }
            else if (keyType == 2) {
                // For type 2, y is the first value read from the key data. p, q and g are then
                // read in that order from the algorithm parameters, after reader.g() has been
                // called on them.
                ipm80jg reader = new ipm80jg(keyData);
                ipm80eh y = new ipm80eh(1, reader.ah());
                byte[] parameters = ipm80l.b(keyInfo);
                reader = new ipm80jg(parameters);
                reader.g();
                ipm80eh p = new ipm80eh(1, reader.ah());
                ipm80eh q = new ipm80eh(1, reader.ah());
                ipm80eh g = new ipm80eh(1, reader.ah());
                ipm80i9 keySpec = new ipm80ct(y, p, q, g);
                ipm80ik factory = ipm80ik.a("DSA");
                result = factory.en(keySpec);
            }
        }
        return result;                               
    }
    
    
    public override string d9(string subject, byte[] encoded) {
        if (acq >= 6) {
            return base.d9(subject, encoded);
        }
        // Looks the certificate up fresh instead of using certContext, so this works without a
        // prior d4.
        IntPtr handle = this.a(subject, encoded);
        byte[] keyBytes = this.GetPublicKeyBytes(handle);
        int keyType = this.GetKeyType(handle);
        // Only key types 1 and 2 get a labelled wrapper; any other type returns the raw key bytes
        // through ipm80dl.b.
        if (keyType == 1) {
            keyBytes = ipm80dl.c(keyBytes, "RSA PUBLIC KEY");
        }
        else if (keyType == 2) {
            keyBytes = ipm80dl.c(keyBytes, "DSA PUBLIC KEY");
        }
        return ipm80dl.b(keyBytes);
    }
    
    
    private ipm80i GetExtensions(IntPtr handle) {
        ipm80i extensions = new ipm80i();
        IntPtr extension = IntPtr.Zero;
        // Each ipm80l.a call takes the previous extension pointer and returns the next, so the
        // walk must start from IntPtr.Zero and follow the reported count.
        int count = ipm80l.l(handle);
        for (int i = 0; i < count; i++) {
            extension = ipm80l.a(handle, extension);
            string oid = ipm80l.k(extension);
            byte[] value = ipm80l.j(extension);
            extensions.Add(new ipm80hh(oid, value));
        }
        return extensions;                       
    }
    
    
    public override string d6(string subject, string password) {
        if (acq >= 6) {
            return base.d6(subject, password);
        }
        byte[] keyBytes = ipm80h4.b;
        // The key is read from certContext; subject is passed along but the native path uses only
        // the current selection.
        ipm80gj privateKey = this.eb(subject, password);
        if (privateKey != null) {
            keyBytes = privateKey.df();
        }
        int keyType = this.GetKeyType(certContext);
        if (keyType == 1) {
            keyBytes = ipm80dl.c(keyBytes, "RSA PRIVATE KEY");
        }
        else if (keyType == 2) {
            keyBytes = ipm80dl.c(keyBytes, "DSA PRIVATE KEY");
        }
        return ipm80dl.b(keyBytes);
    }
    
    
    public override ipm80gj eb(string subject, string password) {
        if (acq >= 6) {
            return base.eb(subject, password);
        }        
        ipm80gj result = null;
        if (certContext != IntPtr.Zero) {
           IntPtr key = IntPtr.Zero;
           bool callerFree = false;
           IntPtr provider = IntPtr.Zero;
           int keySpec = 0;
           int blobLength = 0;
           int keyType;
           keyType = this.GetKeyType(certContext);         
           try {
                // Gets the key provider and key spec bound to the selected certificate, then the
                // key itself. Any native failure becomes ipm80bh built from the ipm80w error
                // values.
                if (!ipm80ae.a(certContext, 1, ref provider, ref keySpec, ref callerFree)) {
                   throw new ipm80bh(ipm80w.a(), ipm80w.b());
                }
                if (!ipm80ae.asm(provider, keySpec, ref key)) {
                   throw new ipm80bh(ipm80w.a(), ipm80w.b());
                }
                // The first export call passes a null buffer only to learn the blob size. It is
                // treated as failed only when it returns false and also reports a zero length.
                if (!ipm80ae.asn(key, IntPtr.Zero, 7, 0, null, ref blobLength) && blobLength == 0) {
                   throw new ipm80bh(ipm80w.a(), ipm80w.b());
                }
                byte[] blob = new byte[blobLength];
                if (!ipm80ae.asn(key, IntPtr.Zero, 7, 0, blob, ref blobLength)) {
                   throw new ipm80bh(ipm80w.a(), ipm80w.b());
                }
                ipm80i9 keyData = null;
                ipm80ik factory = null;
                // The blob is read as a 4-byte tag at offset 8 and a 32-bit bit length at offset
                // 12 (little-endian per BitConverter). Every field after it is stored in reversed
                // byte order, which ReadReversed undoes.
                string magic = ipm80dl.d(blob, 8, 4);
                int bitLength = BitConverter.ToInt32(blob, 12);
                int byteLength = bitLength / 8;
                if (keyType == 1) {
                    if (magic != "RSA2") {
                       string message = "The certificate could not be decoded: corrupt RSA key blob.";
                       throw new ipm80o(280, message);
                    }
                    // RSA layout after the 4-byte public exponent at offset 16: modulus (2·half),
                    // then prime1, prime2, exponent1, exponent2 and coefficient (half each), then
                    // the private exponent (2·half). For a 2048-bit key, half is 128: the modulus
                    // is at 20, prime1 at 276, the coefficient at 788, and the private exponent at
                    // 916 with 256 bytes.
                    int half = byteLength / 2;
                    ipm80eh publicExponent = new ipm80eh(1, this.ReadReversed(blob, 16, 4));
                    ipm80eh modulus = new ipm80eh(1, this.ReadReversed(blob, 20, half * 2));
                    ipm80eh prime1 = new ipm80eh(1, this.ReadReversed(blob, 20 + (half * 2), half));
                    ipm80eh prime2 = new ipm80eh(1, this.ReadReversed(blob, 20 + (half * 3), half));
                    ipm80eh exponent1 = new ipm80eh(1, this.ReadReversed(blob, 20 + (half * 4), half));
                    ipm80eh exponent2 = new ipm80eh(1, this.ReadReversed(blob, 20 + (half * 5), half));
                    ipm80eh coefficient = new ipm80eh(1, this.ReadReversed(blob, 20 + (half * 6), half));
                    ipm80eh privateExponent = new ipm80eh(1, this.ReadReversed(blob, 20 + (half * 7), half * 2));
                    keyData = new ipm80gu(modulus, publicExponent, privateExponent, prime1, prime2, exponent1, exponent2, coefficient);
                    factory = ipm80ik.a("RSA");
                }
                else if (keyType == 2) {
                      if (magic != "DSS2") {
                          string message = "The certificate could not be decoded: corrupt DSA key blob.";
                          throw new ipm80o(280, message);
                      }
                      // DSA layout: p has byteLength bytes at offset 16, q has 20 bytes, g has
                      // byteLength bytes, and x has 20 bytes. For a 1024-bit key that puts p at
                      // 16, q at 144, g at 164 and x at 292.
                      ipm80eh p = new ipm80eh(1, this.ReadReversed(blob, 16, bitLength / 8));
                      ipm80eh q = new ipm80eh(1, this.ReadReversed(blob, 16 + byteLength, 20));
                      ipm80eh g = new ipm80eh(1, this.ReadReversed(blob, 16 + byteLength + 20, byteLength));
                      ipm80eh x = new ipm80eh(1, this.ReadReversed(blob, 16 + byteLength + 20 + byteLength, 20));
                      keyData = new ipm80u(x, p, q, g);
                      factory = ipm80ik.a("DSA");
                }
                // Key types other than 1 and 2 leave the factory null, so the method returns null
                // instead of a key.
                if (factory != null) {
                   result = factory.eo(keyData);
                }
           }
           finally {
                // Only the key handle is released here; provider and callerFree are not read after
                // acquisition.
                if (key != IntPtr.Zero) {
                   ipm80ae.asj(key);
                }
           }
        }
        return result;
    }
    
    
    /// <summary>
    /// Copies the slice through ipm80dl.h and reverses the copy, so the source blob is left
    /// untouched.
    /// </summary>
    private byte[] ReadReversed(byte[] data, int offset, int length) {
        byte[] result = ipm80dl.h(data, offset, length);
        Array.Reverse(result);
        return result;
    }
    
    
    public override bool d7(string subject) {
        if (acq >= 6) {
           return base.d7(subject);
        }
        if (certContext == IntPtr.Zero) {
           return false;
        }
        // Only the size of property 6 is queried. A non-zero size counts as present, and with no
        // selection the result is false without any native call.
        int length = 0;
        ipm80ae.a(certContext, 6, IntPtr.Zero, ref length);
        return length > 0;
    }
    
    
    public override string d8(string subject) {
        if (acq >= 6) {
           return base.d8(subject);
        }  
        return ipm80l.h(certContext);
    }
    
    
    internal void a(IntPtr certHandle, int flags) {
        try {
           ipm80l.a(aff, certHandle, flags);
        }
        catch (Sys.Internal.Public.ipm80aa ex) {
           throw new ipm80o(ex, 282, ex.Message);
        }
    }
    
    
    internal void a(byte[] encoded, int flags, ref IntPtr certHandle) {
        try {
           ipm80l.a(aff, encoded, flags, ref certHandle);
        }
        catch (Sys.Internal.Public.ipm80aa ex) {
           throw new ipm80o(ex, 282, ex.Message);
        }
    }

    
    /// <summary>
    /// Enumeration step: each call takes the last handle returned. Without a store the single
    /// selected certificate is yielded once: previous = Zero returns certContext, and previous =
    /// certContext returns Zero.
    /// </summary>
    internal IntPtr a(int encodingType, int findType, IntPtr previous) {
        if (aff == IntPtr.Zero) {
           return (previous == certContext) ? IntPtr.Zero : certContext;
        }
        return ipm80ae.a(aff, encodingType, 0, findType, IntPtr.Zero, previous);
    }

    
    /// <summary>
    /// On native stores the selection is cleared only after a successful delete; if the delete
    /// fails, error 287 is thrown and certContext is kept.
    /// </summary>
    public override void d5(string subject) {
        if (acq >= 6) {
           base.d5(subject);
        }
        else {
           if (certContext != IntPtr.Zero) {
              if (!ipm80ae.d(certContext)) {
                 string message = "Can\'t delete certificate.";
                 throw new ipm80o(287, message);
              }
           }
           certContext = IntPtr.Zero;
        }
    }
    
    
    public override void ea(ipm80cj listener) {
        if (acq >= 6) {
           base.ea(listener);
        }
        else {
           // Each certificate from the enumeration is reported to the listener with its labelled
           // encoded bytes, subject, issuer, serial number, and whether property 6 has a non-zero
           // size. The loop ends when the enumerator returns Zero.
           this.d(null);
           int encodingType = 0x10001;
           IntPtr cert = IntPtr.Zero;
           IntPtr previous = IntPtr.Zero;
           for (;;) {
              this.dy();
              cert = this.a(encodingType, 0, previous);
              previous = cert;
              if (cert == IntPtr.Zero) {
                  break;
              }
              this.dy();
              string subject = ipm80l.c(cert);
              string issuer = ipm80l.i(cert);
              string serialNumber = ipm80l.d(cert);
              int keyLength = 0;
              ipm80ae.a(cert, 6, IntPtr.Zero, ref keyLength);
              byte[] encoded = ipm80l.o(cert);
              encoded = ipm80dl.c(encoded, "CERTIFICATE");
              listener.a(encoded, subject, issuer, serialNumber, keyLength > 0);
           }
        }
    }

    
    public override void ei(string fileName, string password) {
        // A separate store is opened through ipm80ae.a(2, …) and the selected certificate is added
        // to it. That store is then exported with the password and the bytes are written to
        // fileName.
        IntPtr store = ipm80ae.a(2, 0, IntPtr.Zero, 0, null);
        IntPtr certHandle = this.ed();
        if (!ipm80ae.a(store, certHandle, 3)) {
            throw new ipm80o(282, "Can\'t add certificate to store.");
        }
        nsoftware.core.j2cs.ipm80d file = null;
        try {
            ipm80ah blob = new ipm80ah();
            byte[] data = null;
            try {
                // The length argument passed to the export is twice the value of ipm80l.g for the
                // certificate handle.
                data = Sys.Internal.Public.ipm80n.a((ipm80l.g(certHandle) * 2), store, blob, password, 4);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 288, ex.Message);
            }
            try {
                file = new nsoftware.core.j2cs.ipm80d(fileName);
            }
            catch (ipm80o openError) {
                ipm80o error = openError;
                throw new ipm80o(error.a(), "Can\'t open certificate file.");
            }
            try {
                if (data != null) {
                    file.dz(data, 0, data.Length);
                }
            }
            catch (ipm80o writeError) {
                ipm80o error = writeError;
                throw new ipm80o(error.a(), "Can\'t write to certificate file.");
            }
        }
        finally {
            if (file != null) {
                file.d0();
            }
            if (store != IntPtr.Zero) {
                ipm80ae.a(store, 0);
            }
        }
    }
    
    
    public override void ej(string fileName, string password, 
                            string subject, int flags) {
        // Store types 2 and 3 are PFX-backed here and take no imports.
        if (2 == acq || 3 == acq) {
            string message = "Cannot import certificates into a PFX store.";
            throw new ipm80o(282, message);                                 
        }
        ipm80ay source = new ipm80ay();                                    
        IntPtr certHandle = IntPtr.Zero;                                     
        try {
            // The file name bytes are opened as a type 2 store in a temporary instance. Clearing
            // afg afterwards makes source.d3 skip the ipm80l.p release and only close that store.
            source.d2(2, ipm80dl.f(fileName), password);                             
            source.afg = false;                                             
            // With null encoded bytes the lookup matches by subject alone; the handle found is
            // then added to this instance's store with the caller's flags.
            certHandle = source.a(subject, null);                                       
            this.a(certHandle, flags);                                           
        }
        finally {
            if (certHandle != IntPtr.Zero) {
                ipm80ae.a(certHandle);
            }
            source.d3();
        }
    }

    
    public override void eh(string subject, int serialNumber, int days, ipm80d2 issuer, 
                            ipm80ag certificate, ipm80i extensions, string providerName, int keyFlags) {
        this.a(subject, serialNumber, days, providerName, keyFlags, true);
    }
    
    
    public override void ek(string subject, int serialNumber, int days, ipm80d2 issuer, 
                            ipm80ag certificate, ipm80i extensions, string providerName, int keyFlags) {
        // The issuer's subject and encoded form are stored in acp/acr so SignCertInfo can find the
        // issuer certificate by those values.
        acp = issuer.u();
        acr = issuer.c();
        issuerCertificate = issuer;
        this.a(subject, serialNumber, days, providerName, keyFlags, false);
    }
    
    
    internal void a(string subject, int serialNumber, int days, string providerName, int keyFlags, bool selfSigned) {
        IntPtr certHandle = IntPtr.Zero;
        Sys.Internal.Public.ipm80v name = new Sys.Internal.Public.ipm80v();
        ipm80ab keyContainer = new ipm80ab();
        int keySpec = 1;
        Sys.Internal.Public.ipm80t certInfo = default(Sys.Internal.Public.ipm80t);
        try {
            // The key container name is the current tick count, so each call creates a new
            // container. The flags are 8, or 32 when the store type recorded in acq is 1.
            string containerName = "" + DateTime.Now.Ticks;
            uint containerFlags = 8;
            if (this.b() == 1) {
                containerFlags = 32;
            }
            keyContainer.a(providerName, containerName, containerFlags);
            keyContainer.a(keySpec, (uint) (keyFlags));
            try {
                name.a(subject);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 283, ex.Message);
            }
            certInfo = this.CreateCertInfo(name.a(), serialNumber, days);
            // The 3000 passed here is not by reference, so encoded is always allocated at 3000
            // bytes. The self-signed path then trims it to the length the signing call reports.
            int length = 3000;
            try {
                Sys.Internal.Public.ipm80n.a(length, keyContainer.c(), keySpec, ref certInfo.h);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 283, ex.Message);
            }
            byte[] encoded = new byte[length];
            if (selfSigned) {
                // For a self-signed certificate the issuer name is set to the subject name, and
                // the new key container signs it.
                certInfo.d = name.a();
                try {
                    Sys.Internal.Public.ipm80n.a(keyContainer.c(), keySpec, certInfo, certInfo.c, encoded, ref length);
                }
                catch (Sys.Internal.Public.ipm80aa ex) {
                    throw new ipm80o(ex, 283, ex.Message);
                }
                Array.Resize(ref encoded, length);
            }
            else {
                encoded = this.SignCertInfo(certInfo);
            }
            // The signed bytes are added to aff. The resulting handle is then tied to the key
            // container, with flag 0x20 when the store type is 1 and 0 otherwise.
            this.a(encoded, 3, ref certHandle);
            try {
                Sys.Internal.Public.ipm80n.a(containerName, providerName, (acq == 1 ? 0x20u : 0), keySpec, 1, certHandle);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 282, ex.Message);
            }
        }
        finally {
            // Frees the added certificate handle and the unmanaged serial buffer that
            // CreateCertInfo allocated, even when a step above threw.
            if (certHandle != IntPtr.Zero) {
                ipm80ae.a(certHandle);
            }
            if (certInfo.b.b != IntPtr.Zero) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(certInfo.b.b);
            }
        }
    }    
    
    
    /// <summary>
    /// Allocates unmanaged memory for the serial number; the caller must free certInfo.b.b with
    /// Marshal.FreeHGlobal. a(subject, …) does so in its finally block.
    /// </summary>
    private Sys.Internal.Public.ipm80t CreateCertInfo(ipm80ah subjectName, long serialNumber, int days) {
        Sys.Internal.Public.ipm80t certInfo;
        certInfo = default(Sys.Internal.Public.ipm80t);
        certInfo.a = 2;
        certInfo.k = 0;
        certInfo.g = subjectName;
        // A zero serial is replaced by the tick count truncated to int. BitConverter.GetBytes on
        // the long then always yields 8 bytes.
        if (serialNumber == 0) serialNumber = (int)DateTime.Now.Ticks;
        byte[] serial = BitConverter.GetBytes(serialNumber);
        certInfo.b.b = System.Runtime.InteropServices.Marshal.AllocHGlobal(serial.Length);
        System.Runtime.InteropServices.Marshal.Copy(serial, 0, certInfo.b.b, serial.Length);
        certInfo.b.a = serial.Length;
        // The algorithm OID is passed with an added trailing NUL character.
        byte[] algorithm = ipm80dl.f("1.2.840.113549.1.1.5" + '\0');
        Sys.Internal.Public.ipm80n.a(algorithm, ref certInfo);
        ipm80s fileTime = default(ipm80s);
        nsoftware.Sys.Internal.Public.ipm80ab systemTime = default(nsoftware.Sys.Internal.Public.ipm80ab);
        ipm80w.a(ref systemTime);
        ipm80w.a(ref systemTime, ref fileTime);
        certInfo.e = fileTime;
        // The end of validity takes the current system time and swaps in the year, month and day
        // of now plus days, keeping the time-of-day fields. With days = 30 the certificate ends 30
        // days after it starts.
        DateTime expiry = DateTime.Now.AddDays(days);
        systemTime.a = (short)expiry.Year;
        systemTime.b = (short)expiry.Month;
        systemTime.d = (short)expiry.Day;
        ipm80w.a(ref systemTime, ref fileTime);
        certInfo.f = fileTime;
        return certInfo;
    } 
    
    
    public override string el(byte[] request, long serialNumber, int days) {
        // The request's labelled text is unwrapped and then decoded into a fixed 2048-byte buffer.
        // A decode failure throws ipm80a.
        byte[] encoded = ipm80dl.b(request, "NEW CERTIFICATE REQUEST");
        int length = 2048;
        byte[] decoded = new byte[length];
        if (!ipm80ae.a(65537, 4, encoded, decoded.Length, 0, decoded, ref length)) {
            throw new nsoftware.Sys.Internal.Public.ipm80a();
        }
        nsoftware.Sys.Internal.Public.ipm80o requestInfo = Sys.Internal.Public.ipm80n.a(decoded);
        Sys.Internal.Public.ipm80t certInfo = this.CreateCertInfo(requestInfo.b, serialNumber, days);
        // The new certificate takes the subject and public key from the request; the validity and
        // serial number come from the arguments.
        certInfo.h = requestInfo.c;
        byte[] signedCert = this.SignCertInfo(certInfo);
        byte[] pem = ipm80dl.c(signedCert, "CERTIFICATE");
        return ipm80dl.b(pem);
    }
    
    
    private byte[] SignCertInfo(Sys.Internal.Public.ipm80t certInfo) {
        int length = 3000;
        byte[] buffer = new byte[length];
        // The issuer is searched in issuerCertificate's store when ek set one, and otherwise in
        // this store, using the acp/acr values. A missing issuer or a zero ipm80n.a result gives
        // error 144.
        ipm80ay issuerStore = (issuerCertificate != null) ? issuerCertificate.ad() as ipm80ay : this;
        IntPtr issuer = IntPtr.Zero;
        if (issuerStore != null) {
            issuer = issuerStore.a(acp, acr);
        }
        if ((issuer == IntPtr.Zero) || (Sys.Internal.Public.ipm80n.a(issuer) == IntPtr.Zero)) {
            throw new ipm80o(144, "Can\'t find Issuer certificate.");
        }
        // certInfo is a by-value copy, so setting the issuer name here does not change the
        // caller's structure.
        certInfo.d = Sys.Internal.Public.ipm80n.k(issuer);
        IntPtr provider = IntPtr.Zero;
        int keySpec = 0;
        bool callerFree = false;
        if (!ipm80ae.a(issuer, 1, ref provider, ref keySpec, ref callerFree)) {
            string message = "Cannot acquire Issuer private key.";
            throw new ipm80o(286, message);
        }
        try {
            Sys.Internal.Public.ipm80n.a(provider, keySpec, certInfo, Sys.Internal.Public.ipm80n.l(issuer), buffer, ref length);
        }
        catch (Sys.Internal.Public.ipm80aa ex) {
            throw new ipm80o(ex, 283, ex.Message);
        }
        // Copies only the length the signing call reported out of the 3000-byte buffer.
        byte[] result = new byte[length];
        Array.Copy(buffer, 0, result, 0, length);
        return result;
    }
    
    
    public override void em(byte[] certificate, string containerName, string providerName, int flags) {
        IntPtr certHandle = IntPtr.Zero;
        int keySpec = 1;
        ipm80ab keyContainer = new ipm80ab();
        try {
            // An existing container is opened by name, and the certificate is added to aff and
            // linked to it with key spec 1 and flag 0.
            keyContainer.a(providerName, containerName);
            byte[] encoded = ipm80dl.b(certificate, "CERTIFICATE");
            this.a(encoded, 3, ref certHandle);
            try {
                Sys.Internal.Public.ipm80n.a(containerName, providerName, 0, keySpec, 1, certHandle);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 282, ex.Message);
            }
        }
        finally {
            if (certHandle != IntPtr.Zero) {
                ipm80ae.a(certHandle);
            }
        }
    }
    
    
    public override ipm80ih ec(string subject, byte[] encoded) {
        if (acq >= 6) {
            return base.ec(subject, encoded);
        }
        return this.GetPublicKey(certContext);
    }

    /// <summary>
    /// Rejects null or empty input with error 280 before calling native code. A zero handle from
    /// the native call also becomes 280, carrying the text from ipm80d.b().
    /// </summary>
    protected internal static IntPtr b(byte[] certificate) {
        if ((certificate == null) || (certificate.Length == 0)) {
            string message = "The certificate could not be decoded: certificate data is empty.";
            throw new ipm80o(280, message);
        }
        certificate = ipm80hy.c(certificate);
        IntPtr handle = ipm80ae.a(65537, certificate, certificate.Length);
        if (handle == IntPtr.Zero) {
            string message = "The certificate could not be decoded: " + nsoftware.Sys.Internal.Public.ipm80d.b();
            throw new ipm80o(280, message);
        }
        return handle;
    } 
    
    public override IntPtr ed() {
        // For native store types the current selection is returned as is, even when it is zero.
        // Only types 6 and above search aco for the entry whose g(entry.b) equals acp.
        if ((certContext != IntPtr.Zero) || (acq < 6)) {
            return certContext;
        }
        ipm80g1 found = null;
        for (int i = 0; i < aco.Count; i++) {
            ipm80g1 entry = (ipm80g1) aco.d(i);
            if (g(entry.b).Equals(acp)) {
                found = entry;
                break;
            }
        }
        if (found != null) {
            // A context is built from the entry's data and then replaced through ee with the
            // handle that a(subject) returns for the entry's subject.
            certContext = b(d(found.b));
            this.ee(this.a(g(found.b)));
        }
        return certContext;
    }
    
    
    /// <summary>
    /// The incoming context goes through ipm80ae.c before it is stored, and the previous selection
    /// is released, so only one handle stays in certContext.
    /// </summary>
    public override void ee(IntPtr context) {
        if (context != IntPtr.Zero) {
            context = ipm80ae.c(context);
        }
        if (certContext != IntPtr.Zero) {
           ipm80ae.a(certContext);
        }
        certContext = context;
    }    
    
    
    /// <summary>
    /// Runs only when there is no native store but acl holds an ipm80b1 key. The key is written
    /// into a temporary container, tied to certContext, and exported and reopened as a PFX store in
    /// aff with the password "-".
    /// </summary>
    private void ImportKeyIntoStore() {
        ipm80ab keyContainer = new ipm80ab();
        ipm80ab cleanupContainer = new ipm80ab();
        IntPtr store = IntPtr.Zero;
        Sys.Internal.Public.ipm80v blobWriter = new Sys.Internal.Public.ipm80v();
        uint containerFlags = 0;
        System.Version version = Environment.OSVersion.Version;
        // Uses container flag 32 when the OS version is exactly 5.0. If opening with the chosen
        // flags throws, the open is retried with 32.
        if ((version.Major == 5) && (version.Minor == 0)) {          
           containerFlags = 32;                                       
        }
        ipm80bb key = (ipm80bb) acl.lq;
        // Rounds the key's bit size up to a whole byte count. For example, 2047 bits becomes 2048,
        // which gives 256-byte full fields and 128-byte half fields.
        int bitLength = ((ae(key) + 7) / 8) * 8;
        ipm80ee writer = new ipm80ee();
        writer.d(ipm80dl.f(""));
        writer.d(ipm80dl.f("RSA2"));
        writer.d(BitConverter.GetBytes(bitLength));
        writer.d(BitConverter.GetBytes(key.bj().l()));
        // The seven values are written in the same sequence and sizes that eb reads back: one
        // full-length value, five half-length values, then one full-length value, each
        // byte-reversed.
        writer.b(ReverseBytes(key.b2().k()), 0, (bitLength >> 3));
        writer.b(ReverseBytes(key.bk().k()), 0, (bitLength >> 4));
        writer.b(ReverseBytes(key.bl().k()), 0, (bitLength >> 4));
        writer.b(ReverseBytes(key.bm().k()), 0, (bitLength >> 4));
        writer.b(ReverseBytes(key.bn().k()), 0, (bitLength >> 4));
        writer.b(ReverseBytes(key.bo().k()), 0, (bitLength >> 4));
        writer.b(ReverseBytes(key.bp().k()), 0, (bitLength >> 3));
        byte[] blob = writer.e();
        // Arrays do not override GetHashCode, so the container name comes from this blob
        // instance's identity hash.
        string containerName = "pem_key_" + blob.GetHashCode();
        try {
            try {
                keyContainer.a(null, containerName, containerFlags);
            }
            catch {
                containerFlags = 32;
                keyContainer.a(null, containerName, containerFlags);
            }
            keyContainer.a(blob, 1);
            char[] containerChars = ipm80dl.a(containerName);
            if (!ipm80ae.a(certContext, 1, containerFlags, containerChars)) {
                throw new ipm80o(282, "Can\'t set key provider info.");       
            }
            store = ipm80ae.a(2, 0, IntPtr.Zero, 0, null);
            blobWriter.a(3000);
            if (!ipm80ae.a(store, certContext, 3)) {
                throw new ipm80bh(nsoftware.Sys.Internal.Public.ipm80d.a(), "Can\'t add certificate to store.");      
            }
            ipm80ah pfxBlob = blobWriter.a();
            if (!ipm80ae.a(store, pfxBlob, "-", 4)) {
                throw new ipm80bh(nsoftware.Sys.Internal.Public.ipm80d.a(), "Can\'t export certificate.");            
            }
            try {
                aff = ipm80l.a(pfxBlob, "-");
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 271, ex.Message);
            }
            // Marks aff as PFX-opened so d3 performs the ipm80l.p release.
            afg = true;
        }
        finally {
            if (store != IntPtr.Zero) {
                ipm80ae.a(store, 0);
            }
            // Runs whether or not the import succeeded: the same container name is opened on a
            // second object with bit 0x10 added to the flags used.
            cleanupContainer.a(null, containerName, containerFlags | 0x10);
        }
    }


    private static int ae(ipm80bb key) {
        return key.b2().g();
    }
    
    
    public IntPtr a(string subject) {
        if (aff == IntPtr.Zero) {
           // With no store, the key import is attempted once the selection and an ipm80b1 key
           // exist; otherwise the selection is returned directly. Lookup in aff by subject alone
           // turns failures into error 274.
           if ((certContext != IntPtr.Zero) &&
               ((acl != null) && (acl is ipm80b1))) {
              this.ImportKeyIntoStore();
           }
           else
               return certContext;
        }
        try {
           return ipm80l.a(aff, subject, null);
        }
        catch (Sys.Internal.Public.ipm80aa ex) {
           throw new ipm80o(ex, 274, ex.Message);
        }
    }
    
    
    /// <summary>
    /// Reverses in place and returns the same array, so the array passed in is changed.
    /// </summary>
    private static byte[] ReverseBytes(byte[] data) {
        Array.Reverse(data, 0, data.Length);
        return data;
    }
        
        
    /// <summary>
    /// Releases the selection, performs the extra release for PFX-opened stores, then closes the
    /// store. The fields are then reset, so calling this twice does nothing more.
    /// </summary>
    public override void d3() {
        if (certContext != IntPtr.Zero) {
            ipm80ae.a(certContext);
        }   
        if (afg) {
            ipm80l.p(aff);
        }
        if (aff != IntPtr.Zero) {
            ipm80ae.a(aff, 0);
        }
        aff = IntPtr.Zero;
        afg = false;
        certContext = IntPtr.Zero;
        afi = ipm80h4.km;
    }
}
}
