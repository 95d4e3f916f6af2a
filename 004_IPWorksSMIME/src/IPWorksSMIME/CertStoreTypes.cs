namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// The kinds of certificate stores: Windows' user and machine stores, PFX (PKCS #12) files and blobs, JKS, PEM files and blobs of
  /// certificates and keys.
  /// </summary>
  public enum CertStoreTypes {
    /// <summary>
    /// Certificate passes these values to the engine as ints, so the numbers must stay fixed.
    /// </summary>
    cstUser = 0,
    cstMachine = 1,
    cstPFXFile = 2,
    cstPFXBlob = 3,
    cstJKSFile = 4,
    cstJKSBlob = 5,
    cstPEMKeyFile = 6,
    cstPEMKeyBlob = 7
  }
}
