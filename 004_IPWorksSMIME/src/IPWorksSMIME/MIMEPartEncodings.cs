namespace nsoftware.IPWorksSMIME {
  /// <summary>Content-Transfer-Encoding of a MIME part.</summary>
  public enum MIMEPartEncodings { pe7Bit, peQuotedPrintable, peBase64, pe8Bit, peBinary, peUUEncode }
}
