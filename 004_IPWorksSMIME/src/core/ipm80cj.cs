/*
 * Manages one certificate with its key, a certificate store chosen by type, name bytes and
 * password, and named RSA key containers. It creates, signs, imports, exports and deletes
 * certificates, and builds certificate requests. Its listings (stores, key containers,
 * certificates, chain) each assign a fresh StringWriter to output, then produce rows through the
 * virtual row writers at the bottom. Each row writer forwards to the event sink, if there is one,
 * and writes a tab-separated line. Most key and listing work takes a native path through ipm80ae
 * delegates when ipm80h4.p is true, and a managed path through RSACryptoServiceProvider and the
 * registry otherwise. Store work goes through CreateStore, with d3 called on the store in a
 * finally block.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Win32;

using nsoftware.Sys.Internal.Public;
using nsoftware.core.j2cs;

namespace nsoftware.core {
    internal class ipm80cj: ipm80h4 {
        /// <summary>
        /// Built once in the constructor around CertOperationCallback and handed to ipm80ae.a by
        /// both store-name listings, d() and s().
        /// </summary>
        private event ipm80ae.ex storeCallback;

        /// <summary>
        /// A sink that is not an ipm80eu is ignored, so eventSink stays null and rows go only to
        /// output. Reset runs last and overrides some field initializers; for example keyType ends
        /// up 1, not 0.
        /// </summary>
        internal ipm80cj(object sink, object context): base(context) {
            if (sink is ipm80eu) {
                eventSink = (ipm80eu)sink;
            }
            storeCallback = new ipm80ae.ex(CertOperationCallback);

            Reset();
        }

        /// <summary>
        /// Kept in step with certKey by a(ipm80d2); the create and sign methods instead assign this
        /// field directly after reloading from the store.
        /// </summary>
        private ipm80d2 certificate = new ipm80d2();

        /// <summary>
        /// Taken from the certificate by a(ipm80d2) and passed to the store's create and sign calls
        /// through f().
        /// </summary>
        private j2cs.ipm80i certKey = new j2cs.ipm80i();

        /// <summary>
        /// Bit length for new RSA keys in a(String), and also passed to the store's create calls;
        /// read and written through the CertKeyLength setting.
        /// </summary>
        private int keyLength = 1024;

        /// <summary>
        /// Passed unchanged to the store's ej call on import; read and written through the
        /// ImportCertAction setting.
        /// </summary>
        private int importCertAction = 3;

        /// <summary>
        /// Reset sets this to 1; d(int) accepts only 1 or 2. It is used as the key spec or
        /// KeyNumber for every key container call.
        /// </summary>
        private int keyType = 0;

        private int publicExponent = 0;

        /// <summary>
        /// Chooses the store class in CreateStore when ipm80h4.p is false, and is passed to d2 and
        /// to the reload after create or sign.
        /// </summary>
        private int storeType = 0;

        /// <summary>
        /// Passed to the store's create, sign and request-signing calls; read and written through
        /// the CertValidityTime setting.
        /// </summary>
        private int validityTime = 365;

        private int genKeyLength = 1024;

        private String certComment = "";

        private String spareText1 = "";

        private String serialSeed = "";

        private String spareText2 = "";

        private String storePassword = km;

        private String spareText3 = "";

        private String spareText4 = "";

        /// <summary>
        /// Provider name used for every key container opened here and passed to the store's create
        /// and key calls; changed through the CSP setting.
        /// </summary>
        private String cspName = "Microsoft Base Cryptographic Provider v1.0";

        /// <summary>
        /// Store name bytes handed to d2 and to the certificate reload; Reset sets them back to the
        /// same default.
        /// </summary>
        private byte[] store = ipm80dl.f("MY");

        /// <summary>
        /// Result of splitting CertificateOutputFormat on "|". Element 0 picks the export format;
        /// for SSH2PublicKey an optional element 1 gives the line length.
        /// </summary>
        private String[] outputFormat = { "" };

        private ipm80eu eventSink = null;

        /// <summary>
        /// The row writers write here without a null check, so a listing method must assign it
        /// before any row is produced.
        /// </summary>
        private StringWriter output = null;

        internal j2cs.ipm80i f() {
            return certKey;
        }

        internal ipm80d2 h() {
            return certificate;
        }

        /// <summary>
        /// With null, only certificate is cleared and certKey keeps its previous value.
        /// </summary>
        internal void a(ipm80d2 cert) {
            certificate = cert;
            if (cert != null) {
                certKey = cert.x();
            }
        }

        internal void b(int value) {
            storeType = value;
        }

        internal int e() {
            return storeType;
        }

        /// <summary>
        /// A null array throws here on value.Length before the range overload runs.
        /// </summary>
        internal void b(byte[] value) {
            a(value, 0, value.Length);
        }

        /// <summary>
        /// The whole store value is replaced by ipm80dl.h applied to value from offset for length
        /// bytes.
        /// </summary>
        internal void a(byte[] value, int offset, int length) {
            store = ipm80dl.h(value, offset, length);
        }

        internal byte[] q() {
            return store;
        }

        internal void h(String value) {
            storePassword = value;
        }

        internal String k() {
            return storePassword;
        }

        internal int l() {
            return validityTime;
        }

        internal void a(int value) {
            validityTime = value;
        }

        internal int j() {
            return keyLength;
        }

        internal void c(int value) {
            keyLength = value;
        }

        internal int n() {
            return keyType;
        }

        internal void d(int value) {
            // Any other value throws error 202 and leaves keyType unchanged; the CertKeyType
            // setting goes through here too.
            if (value != 2 && value != 1) throw new ipm80o(202, "KeyType must be either 1 or 2.");

            keyType = value;
        }

        internal String p() {
            return cspName;
        }

        internal void g(String value) {
            cspName = value;
        }

        internal void f(String value) {
            // Null is treated as "" before the value is passed to ipm80dl.a with 8.
            if (value == null) value = "";

            serialSeed = ipm80dl.a(8, value);
        }

        /// <summary>
        /// Handles settings by name. setting.b() being true means a read, which returns the current
        /// value. Otherwise the value is written from setting.g() cast to int, or from setting.c(),
        /// and km is returned. Names not matched are passed to base.dk.
        /// </summary>
        protected internal override String dk(ipm80f4 setting) {
            if (setting.a("CertValidityTime")) {
                if (setting.b()) { 
                    return (km + l());
                }
                else {
                    a((int)setting.g());
                }
            }
            else if (setting.a("CertKeyLength")) {
                if (setting.b()) { 
                    return (km + j());
                }
                else {
                    c((int)setting.g());
                }
            }
            else if (setting.a("CSP")) {
                if (setting.b()) { 
                    return p();
                }
                else {
                    g(setting.c());
                }
            }
            else if (setting.a("CertKeyType")) {
                if (setting.b()) { 
                    return ("" + n());
                }
                else {
                    d((int)setting.g());
                }
            }
            else if (setting.a("CertFriendlyName")) {
                if (setting.b()) {
                    // Read-only: a write, or a read with no certificate, falls through to return
                    // km.
                    if (certificate != null) {
                        return certificate.af(); 
                    }
                }
            }
            else if (setting.a("CertificateOutputFormat")) {
                if (setting.b()) {
                    return ipm80dl.a(outputFormat, "|");
                }
                else {
                    // For example "SSH2PublicKey|64" stores two elements, which makes e(String)
                    // wrap the export at 64.
                    outputFormat = ipm80dl.a(setting.c(), "|", true);
                }
            }
            else if (setting.a("CertComment")) {
                if (setting.b()) {
                    return certComment;
                }
                else {
                    certComment = setting.c();
                }
            }
            else if (setting.a("ImportCertAction")) {
                if (setting.b()) {
                    return ("" + importCertAction);
                }
                else {
                    importCertAction = (int)setting.g();
                }
            }
            else {
                return base.dk(setting);
            }

            return km;
        }

        internal void c(String value) {
            // Goes through a(ipm80d2), so certKey is refreshed from the new certificate as well.
            a(new ipm80d2(value));
        }

        /// <summary>
        /// Writes the current certificate to fileName in the format named by outputFormat[0].
        /// Throws 272 when no certificate is set.
        /// </summary>
        internal void e(String fileName) {
            if (certificate == null) {
                String message = "A certificate must be specified prior to this operation.";
                throw new ipm80o(272, message);
            }

            String format = "";
            if (outputFormat.Length > 0) {
                format = outputFormat[0];
            }

            byte[] data = ipm80h4.b;
            switch (format) {
            case "OpenSSHPublicKey":
            case "SSH2PublicKey":
                ipm80ea blob = new ipm80ea();
                // aa() 1 yields "ssh-rsa" followed by two RSA key values, and 2 yields "ssh-dss"
                // followed by four DSA values. Any other result leaves the blob empty and, in the
                // one-line form, leaves the prefix empty.
                if (certificate.aa() == 1) {
                    blob.a("ssh-rsa");
                    RsaPublicKey rsaKey = (RsaPublicKey)certificate.an();
                    blob.a(rsaKey.b1().k());
                    blob.a(rsaKey.b2().k());
                } else if (certificate.aa() == 2) {
                    blob.a("ssh-dss");
                    ipm80de dsaKey = (ipm80de)certificate.an();
                    blob.a(dsaKey.de().v().k());
                    blob.a(dsaKey.de().w().k());
                    blob.a(dsaKey.de().x().k());
                    blob.a(dsaKey.bi().k());
                }

                if (format == "SSH2PublicKey") {
                    // Defaults to 72. int.Parse throws a FormatException on a non-numeric second
                    // element, so "SSH2PublicKey|x" fails before anything is written.
                    int lineLength = 72;
                    if (outputFormat.Length > 1) {
                        lineLength = int.Parse(outputFormat[1]);
                    }

                    data = ipm80dl.a(blob.k(), "SSH2 PUBLIC KEY", 4, lineLength, certComment);
                }
                else {
                    String line = "";
                    if (certificate.aa() == 1) {
                        line = "ssh-rsa ";
                    } else if (certificate.aa() == 2) {
                        line = "ssh-dss ";
                    }
                    // The encoded blob has its CRLF pairs removed so the key stays on one line
                    // after the "ssh-rsa " or "ssh-dss " prefix; a non-empty certComment is added
                    // after one space.
                    line += ipm80dl.b(ipm80dl.f(blob.k())).Replace("\r\n", "");
                    if (certComment.Length > 0) {
                        line = line + " " + certComment;
                    }
                    data = ipm80dl.f(line);
                }
                break;
            case "PEM":
            // "PEM" and an empty format both write certificate.c() unchanged.
            case "":
                data = certificate.c();
                break;
            default:
                format = String.Format("CertificateOutputFormat \"{0}\" not supported.", outputFormat);
                throw new ipm80o(202, format);
            }

            // An ipm80o from the constructor leaves file null and is reported as 303; one from dy
            // is reported as 305. d0 runs only when the constructor succeeded.
            j2cs.ipm80d file = null;
            try {
                file = new j2cs.ipm80d(fileName);
                file.dy(data);
            }
            catch (ipm80o) {
                if (file == null) {
                   throw new ipm80o(303, "Can't open certificate file.");
                }
                else {
                  throw new ipm80o(305, "Can't read from certificate file.");
                }
            }
            finally {
                if (file != null) {
                    file.d0();
                }
            }
        }

        /// <summary>
        /// Creates a certificate in the configured store, passing certificate.y() when a
        /// certificate is set and null otherwise. It then replaces certificate with one loaded by
        /// subject from the same store type, store and password. certKey is not refreshed by that
        /// assignment.
        /// </summary>
        internal void a(String subject, int serialNumber) {
            ipm80be certStore = CreateStore();
            try {
                certStore.eh(subject, serialNumber, validityTime, null, ((certificate == null) ? null : certificate.y()), f(), cspName, keyLength);
            }
            finally {
                certStore.d3();
            }

            certificate = new ipm80d2(storeType, store, storePassword, subject);
        }

        /// <summary>
        /// Like the method above, but passes the current certificate itself to ek, then reloads the
        /// result by subject from the configured store.
        /// </summary>
        internal void b(String subject, int serialNumber) {
            ipm80be certStore = CreateStore();
            try {
                certStore.ek(subject, serialNumber, validityTime, certificate, null, f(), cspName, keyLength);
            }
            finally {
                certStore.d3();
            }

            certificate = new ipm80d2(storeType, store, storePassword, subject);
        }

        /// <summary>
        /// Throws 272 without a certificate. Otherwise it calls certificate.h() and then clears the
        /// certificate through a(null), leaving certKey as it was.
        /// </summary>
        internal void c() {
            if (certificate == null) {
                String message = "A certificate must be specified prior to this operation.";
                throw new ipm80o(272, message);
            }

            certificate.h();
            a((ipm80d2)null);
        }

        /// <summary>
        /// Imports through a store from CreateStore using importCertAction; the current certificate
        /// is not changed.
        /// </summary>
        internal void a(String fileName, String password, String subject) {
            ipm80be certStore = CreateStore();
            try {
                certStore.ej(fileName, password, subject, importCertAction);
            }
            finally {
                certStore.d3();
            }
        }

        /// <summary>
        /// Works on the store returned by the current certificate's ad() rather than one from
        /// CreateStore, so it needs a certificate to be set.
        /// </summary>
        internal void b(String fileName, String password) {
            ipm80be certStore = certificate.ad();
            certStore.ei(fileName, password);
        }

        /// <summary>
        /// Creates a new RSA key in container keyName, failing with 221 when a key of keyType
        /// already exists there.
        /// </summary>
        internal void a(String keyName) {
        if (ipm80h4.p) {
            IntPtr provider = IntPtr.Zero;
            IntPtr key = IntPtr.Zero;
            try {
                // The first acquire passes flag 0. If it fails, a second try passes 8, and only
                // that second failure is reported as being unable to create a new keyset.
                if (!ipm80ae.asg.Invoke(ref provider, keyName, cspName, 1u, 0u)) {
                    if (!ipm80ae.asg.Invoke(ref provider, keyName, cspName, 1u, 8u)) {
                        String message = String.Format("Could not create new keyset: {0}", Sys.Internal.Public.ipm80d.b());
                        throw new ipm80o(221, message);
                    }
                }

                // A successful asm call means a key for keyType is already present, which counts
                // as an error here.
                if (ipm80ae.asm.Invoke(provider, keyType, ref key)) {
                    String message = "Could not generate key: a key with that name already exists.";
                    throw new ipm80o(221, message);
                }

                // keyLength goes in the upper 16 bits with the low bit set: for 1024, 1024 << 16 =
                // 67,108,864, and OR 1 gives 67,108,865.
                if (!ipm80ae.asi.Invoke(provider, keyType, (uint)(keyLength << 16 | 1), ref key)) {
                    String error = Sys.Internal.Public.ipm80d.b();
                    throw new ipm80o(222, "Could not generate key: " + error);
                }
            }
            finally {
                // Both handles are released in finally, so they are freed whether generation
                // succeeded or threw.
                if (provider != IntPtr.Zero) {
                    ipm80ae.ash.Invoke(provider, 0u);
                }
                if (key != IntPtr.Zero) {
                    ipm80ae.asj.Invoke(key);
                }
            }
        }
        else {
            // Opening with UseExistingKey throws CryptographicException when there is no such key;
            // getting a provider back means the name is taken.
            bool exists = true;
            try {
                new RSACryptoServiceProvider(new CspParameters(1, cspName, keyName) { Flags = CspProviderFlags.UseExistingKey, KeyNumber = keyType });
            }
            catch (CryptographicException) {
                exists = false;
            }
            if (exists){
                String message = "Could not generate key: a key with that name already exists.";
                throw new ipm80o(221, message);
            }

            CspParameters cspParams = new CspParameters(1, cspName, keyName);
            cspParams.KeyNumber = keyType;
            System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider(keyLength, cspParams);
            rsa.ExportParameters(false); // the key is made, and kept, at its first use
        }
        }

        /// <summary>
        /// Deletes container keyName. The native path acquires with flag 16 and reports failure as
        /// 221. The managed path opens the container and, with PersistKeyInCsp false, Clear removes
        /// the key from it.
        /// </summary>
        internal void d(String keyName) {
        if (ipm80h4.p) {
            IntPtr provider = IntPtr.Zero;
            try {
                if (!ipm80ae.asg.Invoke(ref provider, keyName, cspName, 1u, 16u)) {
                    throw new ipm80o(221, "Could not delete keyset.");
                }
            }
            finally {
                if (provider != IntPtr.Zero) {
                    ipm80ae.ash.Invoke(provider, 0u);
                }
            }
        }
        else {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(new CspParameters(1, cspName, keyName) { KeyNumber = keyType });
            rsa.PersistKeyInCsp = false;
            rsa.Clear();
        }
        }

        /// <summary>
        /// Returns a "NEW CERTIFICATE REQUEST" block for subject, signed with the key in container
        /// keyName.
        /// </summary>
        internal String a(String subject, String keyName) {
        if (ipm80h4.p) {
            ipm80ee writer = new ipm80ee();

            Sys.Internal.Public.ipm80v subjectName = new Sys.Internal.Public.ipm80v();

            ipm80ab provider = new ipm80ab();
            try {
                provider.a(cspName, keyName);
                provider.b(keyType);
            }
            catch {
                a(keyName);
                provider.a(cspName, keyName);
                provider.b(keyType);
            }

            try {
                subjectName.a(subject);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                // Errors parsing the subject are reported as 283, keeping the inner exception.
                throw new ipm80o(ex, 283, ex.Message);
            }

            Sys.Internal.Public.ipm80o certInfo = default(Sys.Internal.Public.ipm80o);
            certInfo.b = subjectName.a();
            certInfo.d = 0;
            certInfo.a = 0;

            int bufferSize = 1000;
            try {
                Sys.Internal.Public.ipm80n.a(bufferSize, provider.c(), keyType, ref certInfo.c);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 283, ex.Message);
            }

            // The OID text is passed with a trailing NUL byte to the native signing call.
            byte[] algorithmOid = ipm80dl.f("1.2.840.113549.1.1.5" + '\0');
            int requestLength = 2000;
            byte[] request = new byte[requestLength];
            try {
                // requestLength starts at the 2000-byte buffer size and is updated by the call, so
                // the buffer is trimmed to it afterwards. Signing failures become 285.
                Sys.Internal.Public.ipm80n.a(provider.c(), keyType, algorithmOid, certInfo, request, ref requestLength);
            }
            catch (Sys.Internal.Public.ipm80aa ex) {
                throw new ipm80o(ex, 285, ex.Message);
            }

            request = ipm80dl.h(request, 0, requestLength);
            writer.d(ipm80dl.c(request, "NEW CERTIFICATE REQUEST"));

            return ipm80dl.b(writer.e());
        }
        else {
            CspKeyContainerInfo containerInfo = new CspKeyContainerInfo(new CspParameters(1, cspName, keyName));
            // Unlike the native path, the managed path never generates a missing key; it fails
            // with 221 instead.
            if (!containerInfo.Accessible){
                String message = "Could not find key: a key with that name does not exist.";
                throw new ipm80o(221, message);
            }

            CspParameters cspParams = new CspParameters(1, cspName, keyName);
            cspParams.KeyNumber = keyType;
            System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider(cspParams);

            System.Security.Cryptography.RSAParameters rsaParams = rsa.ExportParameters(false);

            ipm80fe publicKey = new ipm80fe();
            publicKey.a.a = new ipm80eh(1, rsaParams.Modulus).k();
            publicKey.b.a = new ipm80eh(1, rsaParams.Exponent).k();
            byte[] encoded = publicKey.d();
            // A new byte array starts zeroed, and copying from offset 1 leaves one leading zero
            // byte ahead of the encoded key.
            byte[] keyBits =  new byte[encoded.Length + 1];
            Array.Copy(encoded, 0, keyBits, 1, encoded.Length);

            ipm80x request = new ipm80x();
            request.a.b.a = ipm80hy.d(subject);
            request.a.c.a.a.a = ipm80ff.c;
            request.a.c.b.a = keyBits;
            request.b.a.a = ipm80ff.f;

            // Signs the encoded body request.a.d() with the container's key, using ipm80c0 as the
            // hash algorithm object.
            encoded = rsa.SignData(request.a.d(), new ipm80c0());

            // The signature gets the same leading zero byte before it is stored in the request.
            byte[] signatureBits =  new byte[encoded.Length + 1];
            Array.Copy(encoded, 0, signatureBits, 1, encoded.Length);
            request.c.a = signatureBits;

            byte[] requestData = request.d();
            return ipm80dl.b(ipm80dl.c(requestData, "NEW CERTIFICATE REQUEST"));
        }
        }

        /// <summary>
        /// Signs a certificate request through the current certificate's own store, using
        /// validityTime, and returns the store's string result.
        /// </summary>
        internal String a(byte[] request, long serialNumber) {
            ipm80be certStore = certificate.ad();
            return certStore.el(request, serialNumber, validityTime);
        }

        /// <summary>
        /// Passes the certificate data to the configured store together with keyName, cspName and
        /// keyType.
        /// </summary>
        internal void a(byte[] certData, String keyName) {
            ipm80be certStore = CreateStore();
            try {
                certStore.em(certData, keyName, cspName, keyType);
            }
            finally {
                certStore.d3();
            }
        }

        /// <summary>
        /// Lists every key container of cspName as rows. The native path is the only one; otherwise
        /// it throws 702.
        /// </summary>
        internal String i() {
        if (ipm80h4.p) {
            uint contextFlags = 4026531840;
            uint enumFlags = 1;
            byte[] buffer = new byte[1000];

            int length = buffer.Length - 1;
            output = new StringWriter();
            ipm80ab provider = new ipm80ab();
            provider.a(cspName, (String)null, contextFlags);

            String containerName = "";

            // enumFlags is 1 only on the first call and 0 afterwards. length is reset each time
            // because the call overwrites it with the size of the returned name.
            while (ipm80ae.ask.Invoke(provider.c(), 2u, buffer, ref length, enumFlags)) {
                dy();
                enumFlags = 0;
                containerName = ReadCString(buffer);
                length = buffer.Length - 1;

                // Open the key container
                ipm80ab container = new ipm80ab();
                try {
                    container.a(cspName, containerName, 0);

                    a(container, 1, containerName);
                    a(container, 2, containerName);
                }
                catch {
                    a(containerName, 0, "", 0);
                }
            }

            return output.ToString();
        }
        else {
            throw new ipm80o(702, "Functionality not available on " + ipm80fl.b() + ".");
        }
        }

        /// <summary>
        /// Returns the bytes of buffer before the position ipm80ee.b gives for the one-byte zero
        /// terminator, as a string.
        /// </summary>
        private String ReadCString(byte[] buffer) {
            byte[] data = buffer;
            byte[] terminator = new byte[]{0};
            int length = 0;
            length = ipm80ee.b(data, terminator);
            return ipm80dl.d(buffer, 0, length);
        }

        internal void a(ipm80ab container, int keySpec, String containerName) {
            // A row is written only when key spec keySpec opens and gives a non-zero handle. If a
            // query fails, algorithm stays "" or keyBits stays 0.
            if (container.a(keySpec) && container.e() != IntPtr.Zero) {
                int keyBits = 0;
                byte[] param = new byte[1000];
                int paramLength = param.Length;
                String algorithm = "";
                if (ipm80ae.asl.Invoke(container.e(), 7u, param, ref paramLength, 0u)) {
                    algorithm = Sys.Internal.Public.ipm80l.a(ipm80ae.a(3u, param, 0));
                }
                if (ipm80ae.asl.Invoke(container.e(), 9u, param, ref paramLength, 0u)) {
                    keyBits = BitConverter.ToInt32(param, 0);
                }

                a(containerName, keySpec, algorithm, keyBits);
            }
        }

        internal void g() {
            Reset();
        }

        /// <summary>
        /// Restores keyType, the certificate, store type, store name and store password. cspName,
        /// keyLength, validityTime, outputFormat and certComment keep their values. The seed comes
        /// from DateTime.Now.Ticks, so it differs from call to call.
        /// </summary>
        private void Reset() {
            spareText4 = km;
            publicExponent = 65537;
            keyType = 1;
            // Goes through a(null), so certKey is not cleared here.
            a((ipm80d2)null);
            storeType = 0;
            store = ipm80dl.f("MY");
            storePassword = km;
            spareText3 = km;
            spareText1 = km;
            genKeyLength = 1024;
            f(""+DateTime.Now.Ticks);
        }

        /// <summary>
        /// Lists current-user store names: natively with flag 65536, otherwise from the CurrentUser
        /// registry hive.
        /// </summary>
        internal String d() {
            output = new StringWriter();

        if (ipm80h4.p) {
            if (!ipm80ae.a(65536, IntPtr.Zero, IntPtr.Zero, storeCallback)) {
                dy();
                String message = String.Format("Error enumerating certificate stores: {0}", Sys.Internal.Public.ipm80d.b());
                throw new ipm80o(279, message);
            }
        }
        else {
            ListStores(Microsoft.Win32.Registry.CurrentUser);
        }

            return output.ToString();
        }

        /// <summary>
        /// Same as d(), but passes flag 131072 on the native path and reads the LocalMachine hive
        /// on the managed path.
        /// </summary>
        internal String s() {
            output = new StringWriter();

        if (ipm80h4.p) {
            if (!ipm80ae.a(131072, IntPtr.Zero, IntPtr.Zero, storeCallback)) {
                dy();
                String message = String.Format("Error enumerating certificate stores: {0}", Sys.Internal.Public.ipm80d.b());
                throw new ipm80o(279, message);
            }
        }
        else {
            ListStores(Microsoft.Win32.Registry.LocalMachine);
        }

            return output.ToString();
        }

        /// <summary>
        /// When the SystemCertificates key is missing, nothing is written and the caller returns an
        /// empty string. Each subkey name goes through ipm80dl.g before its row is written.
        /// </summary>
        private void ListStores(RegistryKey root) {
            RegistryKey certificatesKey = root.OpenSubKey("Software\\Microsoft\\SystemCertificates");
    
            if (certificatesKey == null) {
                return;
            }
            String[] storeNames = certificatesKey.GetSubKeyNames();
            for (int index = 0; index < storeNames.Length; index++) {
                    String storeName = ipm80dl.g(storeNames[index]);
                    b(storeName);
            }
        }

        /// <summary>
        /// The store gets this object in ea, so the rows come from the store calling back into this
        /// object's row writers.
        /// </summary>
        internal String m() {
            output = new StringWriter();

            ipm80be certStore = CreateStore();
            try {
                certStore.ea(this);
            }
            finally {
                certStore.d3();
            }

            return output.ToString();
        }

        /// <summary>
        /// The native path always uses ipm80ay. Otherwise types 0 and 1 use ipm80i1, 2 and 3 use
        /// ipm80fw, and 6 or above uses ipm80aq. Types 4 and 5 and negative values throw 271.
        /// Callers must call d3 on the result.
        /// </summary>
        private ipm80be CreateStore() {
            ipm80be certStore = null;

            if (ipm80h4.p) {
                certStore = new ipm80ay();
            }
            else if (storeType == 0 || storeType == 1) {
                certStore = new ipm80i1();
            } else if (storeType >= 6) {
                certStore = new ipm80aq();
            } else if (storeType == 2 || storeType == 3) {
                certStore = new ipm80fw();
            } else {
                throw new ipm80o(271, "Store type not supported.");
            }

            certStore.d2(storeType, store, storePassword);
            return certStore;
        }

        /// <summary>
        /// Writes each enumerated name as a row, then returns whether base.t is null as the result
        /// handed back to the enumerator.
        /// </summary>
        private bool CertOperationCallback(IntPtr storeName, uint flags, IntPtr storeInfo, 
            IntPtr reserved, IntPtr arg) {
            b(Marshal.PtrToStringUni(storeName));

            return base.t == null;
        }

        /// <summary>
        /// Throws 272 without a certificate. It writes one row per certificate from
        /// certificate.n(), each with the same status values.
        /// </summary>
        internal String r() {
            if (certificate == null) {
                String message = "A certificate must be specified prior to this operation.";
                throw new ipm80o(272, message);
            }

            output = new StringWriter();

            int errorStatus = 0;
            int infoStatus = 0;
        if (ipm80h4.p) {
            IntPtr chainContext = IntPtr.Zero;
            IntPtr certContext = certificate.l();

            // The status values are read only on the native path and only for a non-zero context;
            // in every other case each row reports 0 and 0.
            if (certContext != IntPtr.Zero) {
                try {
                    chainContext = Sys.Internal.Public.ipm80n.j(certContext);
                    Sys.Internal.Public.ipm80ag trust = Sys.Internal.Public.ipm80n.b(chainContext);
                    errorStatus = trust.a;
                    infoStatus = trust.b;
                }
                catch (Sys.Internal.Public.ipm80aa ex) {
                    // Chain errors become 274. The chain context is freed in finally even after a
                    // failure.
                    throw new ipm80o(ex, 274, ex.Message); 
                }
                finally {
                    if (chainContext != IntPtr.Zero) {
                        ipm80ae.b(chainContext);
                    }
                }
            }
        }

            foreach (ipm80d2 chainCert in certificate.n()) {
                a(chainCert.c(), chainCert.u(), chainCert.e(), chainCert.ac(), errorStatus, infoStatus);
            }

            return output.ToString();
        }

        internal virtual void a(byte[] certEncoded, String subject, String issuer, String serialNumber, int errorStatus, int infoStatus) {
            if (eventSink != null) {
                eventSink.bw(certEncoded, subject, issuer, serialNumber, errorStatus, infoStatus);
            }
            // Status values are written in lowercase hex, so 0x10 appears as "10" and 0 as "0".
            output.WriteLine("{0}\t{1}\t{2}\t{3:x}\t{4:x}", subject, issuer, serialNumber, errorStatus, infoStatus);
        }

        internal virtual void a(byte[] certEncoded, String subject, String issuer, String serialNumber, bool hasPrivateKey) {
            if (eventSink != null) {
                eventSink.bx(certEncoded, subject, issuer, serialNumber, hasPrivateKey);
            }
            // hasPrivateKey is written as True or False.
            output.WriteLine("{0}\t{1}\t{2}\t{3}", subject, issuer, serialNumber, hasPrivateKey);
        }

        internal virtual void a(String containerName, int keySpec, String algorithm, int keyBits) {
            if (eventSink != null) {
                eventSink.bz(containerName, keySpec, algorithm, keyBits);
            }
            output.WriteLine("{0}\t{1}\t{2}\t{3}", containerName, keySpec, algorithm, keyBits);
        }

        /// <summary>
        /// Log messages go to the sink only and never reach output.
        /// </summary>
        public override void dv(int level, String message) {
            if (eventSink != null) {
                eventSink.by(level, message);
            }
        }

        /// <summary>
        /// Used by both store-name listings, once for each name found.
        /// </summary>
        internal virtual void b(String storeName) {
            if (eventSink != null) {
                eventSink.b0(storeName);
            }
            output.WriteLine(storeName);
        }
    }
}
