// smime.cs and snntp.cs carry `using nsoftware.async;` and use nothing of it: the namespace is declared here, empty.
namespace nsoftware.async
{
}
