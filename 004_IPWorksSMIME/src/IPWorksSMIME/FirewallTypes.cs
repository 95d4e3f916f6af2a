namespace nsoftware.IPWorksSMIME
{
  /// <summary>
  /// Kind of firewall the connection passes: none, an HTTP tunnel (CONNECT), SOCKS 4 or SOCKS 5.
  /// </summary>
  public enum FirewallTypes
  {
    /// <summary>
    /// Values are explicit, so each member keeps its number if the list is reordered.
    /// </summary>
    fwNone = 0,
    fwTunnel = 1,
    fwSOCKS4 = 2,
    fwSOCKS5 = 3
  }
}
