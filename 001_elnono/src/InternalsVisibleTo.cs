// Les tests (tests/App) atteignent les releveurs internes (PopRetriever, MailReceiver, UidRegistry).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Security.Tests")]
