// Component files (smime.cs, SnntpEventArgs.cs, the Simap and Smime type editors) carry `using nsoftware.async;` and use nothing of it: the namespace is declared here, empty.
namespace nsoftware.async
{
}
